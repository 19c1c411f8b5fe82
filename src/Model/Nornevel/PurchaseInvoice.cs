/*
 * Entity for POM.PurchaseInvoice, the header of a purchase invoice. It references a purchase
 * order, a currency with its rate, a fiscal year and an optional payment header. It carries totals
 * both as amounts and in base currency, and owns items, bill items, inventory receipts and
 * purchase costs. It also relates to other invoices of its own type through PurchaseInvoice1 and
 * PurchaseInvoice2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{


    [Table("POM.PurchaseInvoice")]
    public class PurchaseInvoice
    {
        /// <summary>
        /// Every collection, including the self-typed PurchaseInvoice1, starts empty so a new
        /// invoice can gather children before saving.
        /// </summary>
        public PurchaseInvoice()
        {
            this.BillItem = new HashSet<BillItem>();
            this.InventoryReceipt = new HashSet<InventoryReceipt>();
            this.PurchaseCost = new HashSet<PurchaseCost>();
            this.PurchaseInvoice1 = new HashSet<PurchaseInvoice>();
            this.PurchaseInvoiceItem = new HashSet<PurchaseInvoiceItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseInvoiceID { get; set; }

        /// <summary>
        /// There are two int DL references and two DL navigations, DL and DL1; no attribute here
        /// says which navigation uses which column.
        /// </summary>
        public int VendorDLRef { get; set; }

        public int PurchaseOrderRef { get; set; }

        public int DLRef { get; set; }

        public int Number { get; set; }

        [StringLength(100)]
        public string PurchaseNumber { get; set; }

        public DateTime Date { get; set; }

        public int CurrencyRef { get; set; }

        public decimal CurrencyRate { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        /// <summary>
        /// Totals are nullable, so an invoice can be stored without them, and readers must handle
        /// null.
        /// </summary>
        public Nullable<decimal> Price { get; set; }

        public Nullable<decimal> PriceInBaseCurrency { get; set; }

        public Nullable<decimal> Discount { get; set; }

        public Nullable<decimal> DiscountInBaseCurrency { get; set; }

        public Nullable<decimal> Addition { get; set; }

        public Nullable<decimal> AdditionInBaseCurrency { get; set; }

        public Nullable<decimal> NetPrice { get; set; }

        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }

        public int FiscalYearRef { get; set; }

        public bool CanTransferNextPeriod { get; set; }

        /// <summary>
        /// Optional; it sits beside the self-typed navigations below, though no attribute here
        /// binds it to either one.
        /// </summary>
        public Nullable<int> BasePurchaseInvoiceRef { get; set; }

        public bool IsInitial { get; set; }

        public Nullable<int> PaymentHeaderRef { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual DL DL { get; set; }

        public virtual DL DL1 { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<BillItem> BillItem { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual ICollection<InventoryReceipt> InventoryReceipt { get; set; }

        public virtual ICollection<PurchaseCost> PurchaseCost { get; set; }

        public virtual ICollection<PurchaseInvoice> PurchaseInvoice1 { get; set; }

        public virtual PurchaseInvoice PurchaseInvoice2 { get; set; }

        public virtual PaymentHeader PaymentHeader { get; set; }

        public virtual ICollection<PurchaseInvoiceItem> PurchaseInvoiceItem { get; set; }
    }
}
