/*
 * Entity Framework entity for an order row. It holds header values, money amounts in both order
 * currency and base currency, and audit fields. Navigation properties lead to parties, currency,
 * address, fiscal year, sale type, and the collections of items, invoices and schedule activities
 * that refer to the order. The constructor fills every collection, so a new order can take
 * children without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.Order")]
    public class Order
    {
        public Order()
        {
            this.OrderingScheduleRelatedActivities = new HashSet<OrderingScheduleRelatedActivities>();
            this.OrderItem = new HashSet<OrderItem>();
            this.Invoice = new HashSet<Invoice>();
        }

        /// <summary>
        /// The application must assign OrderID before insert, since DatabaseGeneratedOption.None
        /// stops the database from generating it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int OrderID { get; set; }

        public int State { get; set; }

        public int Number { get; set; }

        public DateTime Date { get; set; }

        public int CurrencyRef { get; set; }

        public decimal Rate { get; set; }

        public int? BrokerPartyRef { get; set; }

        public int CustomerPartyRef { get; set; }

        public int CustomerPartyAddressRef { get; set; }

        public int SaleTypeRef { get; set; }

        public int FiscalYearRef { get; set; }

        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// The amount pairs are nullable, so null here means no value was stored, unlike the
        /// non-nullable addition factors further down.
        /// </summary>
        public decimal? Price { get; set; }

        public decimal? PriceInBaseCurrency { get; set; }

        public decimal? Discount { get; set; }

        public decimal? DiscountInBaseCurrency { get; set; }

        public decimal? Addition { get; set; }

        public decimal? AdditionInBaseCurrency { get; set; }

        public decimal? Tax { get; set; }

        public decimal? TaxInBaseCurrency { get; set; }

        public decimal? Duty { get; set; }

        public decimal? DutyInBaseCurrency { get; set; }

        public decimal? NetPriceInBaseCurrency { get; set; }

        [StringLength(256)]
        public string Agreements { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// A length of 36 fits a Guid in its hyphenated text form, such as the output of
        /// Guid.ToString().
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }

        public decimal AdditionFactor_VatEffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }

        public decimal AdditionFactor_VatIneffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }

        /// <summary>
        /// The database computes this value, so EF never writes it on insert or update and reads it
        /// back after saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? NetPrice { get; set; }

        public virtual Party Party { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual PartyAddress PartyAddress { get; set; }

        public virtual Party Party1 { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual SaleType SaleType { get; set; }

        public virtual ICollection<OrderingScheduleRelatedActivities> OrderingScheduleRelatedActivities { get; set; }

        public virtual ICollection<OrderItem> OrderItem { get; set; }

        public virtual ICollection<Invoice> Invoice { get; set; }
    }
}
