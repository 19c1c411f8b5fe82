/*
 * Maps a customer return order header in DST.ReturnOrder, with amounts held both in the order's
 * currency and in the base currency, and owns its ReturnOrderItem lines through a collection the
 * constructor starts empty. Each amount pair is two independent properties, so code that changes
 * one side must also set the other; nothing here derives either side from Rate. Most totals are
 * nullable here, unlike ReturnedInvoice, where Price, PriceInBaseCurrency and
 * NetPriceInBaseCurrency are required.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ReturnOrder")]
    public class ReturnOrder
    {
        public ReturnOrder()
        {
            this.ReturnOrderItem = new HashSet<ReturnOrderItem>();
        }
    
        /// <summary>
        /// ReturnOrderID is not database-generated, so it must be assigned and unique before
        /// insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnOrderID { get; set; }
        public int State { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        public decimal Rate { get; set; }
        public int CustomerPartyRef { get; set; }
        public Nullable<int> CustomerPartyAddressRef { get; set; }
        public int SaleTypeRef { get; set; }
        public int FiscalYearRef { get; set; }
        [StringLength(256)]
        public string Description { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> PriceInBaseCurrency { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        /// <summary>
        /// NetPrice is computed by the database: Entity Framework leaves it out of inserts and
        /// updates and reads it back after saving, so a value set in code is not stored, while
        /// NetPriceInBaseCurrency below is stored exactly as set.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }
        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        /// <summary>
        /// Thirty-six characters fit the hyphenated text form of a GUID.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual PartyAddress PartyAddress { get; set; }
        public virtual Party Party { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual SaleType SaleType { get; set; }
        public virtual ICollection<ReturnOrderItem> ReturnOrderItem { get; set; }
    }
}
