/*
 * Maps a GNR.MarketingDisketteItem row, one line of a MarketingDiskette. Through nullable
 * reference columns it can point at an invoice, a returned invoice, inventory receipts or a
 * service purchase invoice. It also carries an optional status, a used flag and optional deal
 * flags.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDisketteItem")]
    public partial class MarketingDisketteItem
    {
        /// <summary>
        /// The application supplies this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDisketteItemID { get; set; }
        /// <summary>
        /// MarketingDisketteRef is a non-nullable int, so every item needs a diskette key. Every
        /// other reference column here is nullable.
        /// </summary>
        public int MarketingDisketteRef { get; set; }
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<int> ReturnedInvoiceRef { get; set; }
        public Nullable<int> InventoryReceiptRef { get; set; }
        public Nullable<int> ReturnedInventoryReceiptRef { get; set; }
        public Nullable<int> ServiceInventoryPurchaseInvoiceRef { get; set; }
        public Nullable<int> StatusRef { get; set; }
        public bool UsedInDiskette { get; set; }
        [StringLength(500)]
        public string EntityFullName { get; set; }
        /// <summary>
        /// These three flags are nullable, so null, meaning not set, stays distinct from false.
        /// </summary>
        public Nullable<bool> ISDealTypeLowerThanTenPercent { get; set; }
        public Nullable<bool> IsRefusal { get; set; }
        public Nullable<bool> IsTransport { get; set; }
    
        public virtual Status Status { get; set; }
        public virtual MarketingDiskette MarketingDiskette { get; set; }
        /// <summary>
        /// InventoryReceipt and InventoryReceipt1 share a type, so they are two separate
        /// relationships. Read the navigation that matches the relationship you need.
        /// </summary>
        public virtual InventoryReceipt InventoryReceipt { get; set; }
        public virtual Invoice Invoice { get; set; }
        public virtual InventoryReceipt InventoryReceipt1 { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
        public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
    }
}
