/*
 * Entity for POM.PurchaseInvoiceItem, one numbered row of a purchase invoice. It points to its
 * invoice, an item, an optional tracing record and a purchase order item. It holds quantity, fee
 * and price figures with base-currency counterparts. It is the parent of receipt, bill of loading,
 * customs clearance, asset and purchase cost rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{

    [Table("POM.PurchaseInvoiceItem")]
    public class PurchaseInvoiceItem
    {
        /// <summary>
        /// Starting the five collections as empty sets lets downstream rows be added to an unsaved
        /// item.
        /// </summary>
        public PurchaseInvoiceItem()
        {
            this.AssetRelatedPurchaseInvoice = new HashSet<AssetRelatedPurchaseInvoice>();
            this.InventoryReceiptItem = new HashSet<InventoryReceiptItem>();
            this.BillOfLoadingItem = new HashSet<BillOfLoadingItem>();
            this.CustomsClearanceItem = new HashSet<CustomsClearanceItem>();
            this.PurchaseCostItem = new HashSet<PurchaseCostItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseInvoiceItemID { get; set; }

        public int PurchaseInvoiceRef { get; set; }

        public int RowNumber { get; set; }

        public int ItemRef { get; set; }

        public Nullable<int> TracingRef { get; set; }

        /// <summary>
        /// Non-nullable, so every invoice item must reference a purchase order item, while
        /// TracingRef may be null.
        /// </summary>
        public int PurchaseOrderItemRef { get; set; }

        public decimal Quantity { get; set; }

        public Nullable<decimal> SecondaryQuantity { get; set; }

        public decimal Fee { get; set; }

        public Nullable<decimal> FeeInBaseCurrency { get; set; }

        public decimal Price { get; set; }

        public Nullable<decimal> PriceInBaseCurrency { get; set; }

        public Nullable<decimal> Discount { get; set; }

        public Nullable<decimal> DiscountInBaseCurrency { get; set; }

        public Nullable<decimal> Addition { get; set; }

        public Nullable<decimal> AdditionInBaseCurrency { get; set; }

        /// <summary>
        /// NetPrice is filled by the database and never written by EF, but NetPriceInBaseCurrency
        /// below is an ordinary column that code must set itself.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }

        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }

        public Nullable<decimal> BaseInvoiceCalculatedPriceNoteInBaseCurrency { get; set; }

        [StringLength(500)]
        public string Description { get; set; }

        /// <summary>
        /// Neither description is Required; each is capped at 500 characters.
        /// </summary>
        [StringLength(500)]
        public string Description_En { get; set; }

        public int Version { get; set; }

        public virtual ICollection<AssetRelatedPurchaseInvoice> AssetRelatedPurchaseInvoice { get; set; }

        public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem { get; set; }

        public virtual Item Item { get; set; }

        public virtual Tracing Tracing { get; set; }

        public virtual ICollection<BillOfLoadingItem> BillOfLoadingItem { get; set; }

        public virtual ICollection<CustomsClearanceItem> CustomsClearanceItem { get; set; }

        public virtual ICollection<PurchaseCostItem> PurchaseCostItem { get; set; }

        public virtual PurchaseInvoice PurchaseInvoice { get; set; }

        public virtual PurchaseOrderItem PurchaseOrderItem { get; set; }
    }
}
