/*
 * Entity for POM.PurchaseOrderItem, a numbered row of a purchase order. It names an item, an
 * optional tracing record and an optional base Performa item. It holds quantity, fee, price,
 * discount and addition with base-currency pairs, and commercial order, insurance policy and
 * purchase invoice items refer to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.PurchaseOrderItem")]
    public class PurchaseOrderItem
    {
        /// <summary>
        /// The three collections of rows that refer to this item start empty so they can be filled
        /// before saving.
        /// </summary>
        public PurchaseOrderItem()
        {
            this.CommercialOrderItem = new HashSet<CommercialOrderItem>();
            this.InsurancePolicyItem = new HashSet<InsurancePolicyItem>();
            this.PurchaseInvoiceItem = new HashSet<PurchaseInvoiceItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseOrderItemID { get; set; }

        public int PurchaseOrderRef { get; set; }

        /// <summary>
        /// Nullable, so an order item may exist without a Performa item; PurchaseOrderRef and
        /// ItemRef are required ints.
        /// </summary>
        public Nullable<int> BasePerformaItemRef { get; set; }

        public int RowNumber { get; set; }

        public int ItemRef { get; set; }

        public Nullable<int> TracingRef { get; set; }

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
        /// Database-computed: EF reads NetPrice back after saving and ignores any value set on it,
        /// while NetPriceInBaseCurrency is stored as given.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }

        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }

        [StringLength(500)]
        public string Description { get; set; }

        public int Version { get; set; }

        public virtual Item Item { get; set; }

        public virtual Tracing Tracing { get; set; }

        public virtual ICollection<CommercialOrderItem> CommercialOrderItem { get; set; }

        public virtual ICollection<InsurancePolicyItem> InsurancePolicyItem { get; set; }

        public virtual PerformaItem PerformaItem { get; set; }

        public virtual ICollection<PurchaseInvoiceItem> PurchaseInvoiceItem { get; set; }

        public virtual PurchaseOrder PurchaseOrder { get; set; }
    }
}
