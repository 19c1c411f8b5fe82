/*
 * Maps a row of POM.Performa, a vendor document within a fiscal year. It has its own currency and
 * rate, an optional validity date, free-text terms, totals, a state and audit fields. Its items
 * and the purchase orders that refer to it are held in two sets that the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("POM.Performa")]
    public class Performa
    {
        public Performa()
        {
            this.PerformaItem = new HashSet<PerformaItem>();
            this.PurchaseOrder = new HashSet<PurchaseOrder>();
        }

        /// <summary>
        /// Code sets this key, because the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PerformaID { get; set; }
        public int FiscalYearRef { get; set; }
        public int VendorDLRef { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// PerformaNumber is free text of up to 100 characters, kept apart from the integer Number.
        /// </summary>
        [StringLength(100)]
        public string PerformaNumber { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<System.DateTime> ValidityDate { get; set; }
        public int CurrencyRef { get; set; }
        public decimal CurrencyRate { get; set; }
        public Nullable<int> ContractType { get; set; }
        [StringLength(100)]
        public string TransportType { get; set; }
        [StringLength(100)]
        public string PaymentMethod { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        /// <summary>
        /// Every total appears twice, once in document currency and once in base currency, and all
        /// of them are nullable. The class keeps no link to CurrencyRate, so each pair must be set
        /// together.
        /// </summary>
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> PriceInBaseCurrency { get; set; }
        public Nullable<decimal> NetPrice { get; set; }
        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public int State { get; set; }
        /// <summary>
        /// These audit fields are non-nullable, so an unset creator or modifier is saved as 0
        /// rather than null.
        /// </summary>
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }

        public virtual DL DL { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<PerformaItem> PerformaItem { get; set; }
        public virtual ICollection<PurchaseOrder> PurchaseOrder { get; set; }

    }
}
