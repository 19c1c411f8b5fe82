/*
 * Maps a GNR.MarketingDisketteItem1396 row, one line of a MarketingDiskette1396. Beyond the
 * invoice, receipt and purchase references of MarketingDisketteItem, it has nullable references
 * for asset purchase, asset sale, bill of loading, insurance policy and customs clearance item. It
 * also has a Sale navigation. Only MarketingDisketteRef and the key are non-nullable ints, so
 * every other reference may be absent.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDisketteItem1396")]
    public partial class MarketingDisketteItem1396
    {
        /// <summary>
        /// Key is required because MarketingDisketteItemID does not follow the class-name-plus-Id
        /// convention. None keeps the values application-assigned.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDisketteItemID { get; set; }
        public int MarketingDisketteRef { get; set; }
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<int> ReturnedInvoiceRef { get; set; }
        public Nullable<int> InventoryReceiptRef { get; set; }
        public Nullable<int> ReturnedInventoryReceiptRef { get; set; }
        public Nullable<int> ServiceInventoryPurchaseInvoiceRef { get; set; }
        public Nullable<int> StatusRef { get; set; }
        public Nullable<int> AssetPurchaseInvoiceRef { get; set; }
        public Nullable<int> AssetSaleRef { get; set; }
        public bool UsedInDiskette { get; set; }
        [StringLength(500)]
        public string EntityFullName { get; set; }
        /// <summary>
        /// These nullable flags keep null distinct from false.
        /// </summary>
        public Nullable<bool> ISDealTypeLowerThanMinPercent { get; set; }
        public Nullable<bool> IsTransport { get; set; }
        public Nullable<int> BillOfLoadingRef { get; set; }
        public Nullable<int> InsurancePolicyRef { get; set; }
        public Nullable<int> CustomsClearanceItemRef { get; set; }
    
        public virtual Sale Sale { get; set; }
        public virtual Status Status { get; set; }
        public virtual MarketingDiskette1396 MarketingDiskette1396 { get; set; }
        /// <summary>
        /// InventoryPurchaseInvoice and InventoryPurchaseInvoice1 are two separate relationships to
        /// one type, as are InventoryReceipt and InventoryReceipt1. Pick the navigation for the
        /// relationship you mean.
        /// </summary>
        public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
        public virtual BillOfLoading BillOfLoading { get; set; }
        public virtual CustomsClearanceItem CustomsClearanceItem { get; set; }
        public virtual InsurancePolicy InsurancePolicy { get; set; }
        public virtual InventoryReceipt InventoryReceipt { get; set; }
        public virtual Invoice Invoice { get; set; }
        public virtual InventoryReceipt InventoryReceipt1 { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
        public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice1 { get; set; }
    }
}
