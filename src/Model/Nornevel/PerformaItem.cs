/*
 * Maps a row of POM.PerformaItem: one numbered line of a performa with an item, optional tracing,
 * quantities, and unit fee and price amounts in document and base currency, plus a short
 * description. Purchase order items that refer to it are collected in a set that the constructor
 * starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("POM.PerformaItem")]
    public class PerformaItem
    {
        public PerformaItem()
        {
            this.PurchaseOrderItem = new HashSet<PurchaseOrderItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PerformaItemID { get; set; }
        public int PerformaRef { get; set; }
        public int RowNumber { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        /// <summary>
        /// Quantity, Fee and Price are required decimals, while the secondary quantity and all
        /// base-currency and adjustment figures may be null.
        /// </summary>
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
        public Nullable<decimal> NetPrice { get; set; }
        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }
        /// <summary>
        /// The description is limited to 500 characters, shorter than the 4000 used on the
        /// header-level entities.
        /// </summary>
        [StringLength(500)]
        public string Description { get; set; }

        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual Performa Performa { get; set; }
        public virtual ICollection<PurchaseOrderItem> PurchaseOrderItem { get; set; }

    }
}
