/*
 * Maps one line of a return order in DST.ReturnOrderItem: the returned item with optional stock,
 * tracing, pack and source invoice line, its quantity, its amounts in both currencies and its
 * discount breakdowns. Each line belongs to one ReturnOrder through ReturnOrderRef, and it may be
 * referenced by returned invoice lines and by other lines of this same type. The constructor
 * starts the three collections empty so new lines can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ReturnOrderItem")]
    public class ReturnOrderItem
    {
        public ReturnOrderItem()
        {
            this.ReturnedInvoiceItem = new HashSet<ReturnedInvoiceItem>();
            this.ReturnOrderItem1 = new HashSet<ReturnOrderItem>();
            this.ReturnOrderItemAdditionFactor = new HashSet<ReturnOrderItemAdditionFactor>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnOrderItemID { get; set; }
        public int ReturnOrderRef { get; set; }
        /// <summary>
        /// RowID is a plain int with no uniqueness rule here, so any numbering or ordering of lines
        /// within an order is up to the caller.
        /// </summary>
        public int RowID { get; set; }
        public Nullable<int> InvoiceItemRef { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public Nullable<int> StockRef { get; set; }
        /// <summary>
        /// Quantity is required while every amount on this line is nullable, so code that reads
        /// these amounts must treat null apart from zero.
        /// </summary>
        public decimal Quantity { get; set; }
        public Nullable<decimal> SecondaryQuantity { get; set; }
        public Nullable<decimal> Fee { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<decimal> PriceInBaseCurrency { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> PriceInfoDiscountRate { get; set; }
        public Nullable<decimal> PriceInfoPriceDiscount { get; set; }
        public Nullable<decimal> PriceInfoPercentDiscount { get; set; }
        public Nullable<decimal> CustomerDiscount { get; set; }
        public Nullable<decimal> CustomerDiscountRate { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public Nullable<int> DiscountReturnOrderItemRef { get; set; }
        public Nullable<decimal> Rate { get; set; }
        public Nullable<int> ReurnReasonRef { get; set; }
        public Nullable<int> ProductPackRef { get; set; }
        public Nullable<decimal> ProductPackQuantity { get; set; }
        public Nullable<decimal> AggregateAmountDiscountRate { get; set; }
        public Nullable<decimal> AggregateAmountPriceDiscount { get; set; }
        public Nullable<decimal> AggregateAmountPercentDiscount { get; set; }
        public Nullable<int> ReturnReasonRef { get; set; }
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }
        /// <summary>
        /// As on the header, NetPrice is produced by the database and ignored on save; it reflects
        /// changes only after the entity is saved or reloaded.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }
    
        public virtual ReturnOrder ReturnOrder { get; set; }
        public virtual ICollection<ReturnedInvoiceItem> ReturnedInvoiceItem { get; set; }
        /// <summary>
        /// ReturnOrderItem1 and ReturnOrderItem2 are the two ends of a relation from this type to
        /// itself: the single reference is one other line, and the collection holds the lines that
        /// point back to this one.
        /// </summary>
        public virtual ICollection<ReturnOrderItem> ReturnOrderItem1 { get; set; }
        public virtual ReturnOrderItem ReturnOrderItem2 { get; set; }
        public virtual InvoiceItem InvoiceItem { get; set; }
        public virtual Item Item { get; set; }
        public virtual ProductPack ProductPack { get; set; }
        public virtual ReturnReason ReturnReason { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual ICollection<ReturnOrderItemAdditionFactor> ReturnOrderItemAdditionFactor { get; set; }
    }
}
