/*
 * Maps one line of a returned invoice in SLS.ReturnedInvoiceItem: the returned item, its optional
 * stock, tracing and pack, its quantity and amounts in both currencies, and optional links back to
 * the original invoice line and to a return order line. Each line belongs to one ReturnedInvoice
 * through ReturnedInvoiceRef, and it may be referenced by delivery, tracking and commission
 * records and by other lines of this type. The constructor starts all five collections empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ReturnedInvoiceItem")]
    public class ReturnedInvoiceItem
    {
        public ReturnedInvoiceItem()
        {
            this.InventoryDeliveryItem = new HashSet<InventoryDeliveryItem>();
            this.VoucherItemTracking = new HashSet<VoucherItemTracking>();
            this.CommissionCalculationInvoice = new HashSet<CommissionCalculationInvoice>();
            this.ReturnedInvoiceItem1 = new HashSet<ReturnedInvoiceItem>();
            this.ReturnedInvoiceItemAdditionFactor = new HashSet<ReturnedInvoiceItemAdditionFactor>();
        }
    
        /// <summary>
        /// The application assigns this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnedInvoiceItemID { get; set; }
        public int ReturnedInvoiceRef { get; set; }
        public int RowID { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public Nullable<int> StockRef { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<decimal> SecondaryQuantity { get; set; }
        /// <summary>
        /// Unlike on the return order line, the fee, price, discount and discount breakdown amounts
        /// are non-nullable, so each starts at 0 on a new instance and is stored as 0 unless it is
        /// set, while additions, tax, duty and Rate may be null.
        /// </summary>
        public decimal Fee { get; set; }
        public decimal Price { get; set; }
        public decimal PriceInBaseCurrency { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountInBaseCurrency { get; set; }
        public decimal PriceInfoDiscountRate { get; set; }
        public decimal CustomerDiscount { get; set; }
        public decimal CustomerDiscountRate { get; set; }
        public decimal PriceInfoPriceDiscount { get; set; }
        public decimal PriceInfoPercentDiscount { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        public decimal NetPriceInBaseCurrency { get; set; }
        public Nullable<decimal> Rate { get; set; }
        public Nullable<int> InvoiceItemRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public Nullable<int> DiscountReturnedInvoiceItemRef { get; set; }
        public Nullable<int> ProductPackRef { get; set; }
        public Nullable<decimal> ProductPackQuantity { get; set; }
        public decimal AggregateAmountDiscountRate { get; set; }
        public decimal AggregateAmountPriceDiscount { get; set; }
        public decimal AggregateAmountPercentDiscount { get; set; }
        /// <summary>
        /// ReturnOrderItemRef and InvoiceItemRef are optional, so a returned line can stand without
        /// a return order line or an original invoice line.
        /// </summary>
        public Nullable<int> ReturnOrderItemRef { get; set; }
        public Nullable<int> ReturnReasonRef { get; set; }
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }
        /// <summary>
        /// Computed in the database: a value set here is dropped on save, and the stored result is
        /// read back.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }
    
        public virtual ReturnOrderItem ReturnOrderItem { get; set; }
        public virtual ReturnReason ReturnReason { get; set; }
        public virtual ICollection<InventoryDeliveryItem> InventoryDeliveryItem { get; set; }
        public virtual Item Item { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual ICollection<VoucherItemTracking> VoucherItemTracking { get; set; }
        public virtual ICollection<CommissionCalculationInvoice> CommissionCalculationInvoice { get; set; }
        public virtual InvoiceItem InvoiceItem { get; set; }
        public virtual ProductPack ProductPack { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
        /// <summary>
        /// ReturnedInvoiceItem1 and ReturnedInvoiceItem2 form a relation from this type to itself:
        /// the single reference is one other line, and the collection holds the lines that refer to
        /// this one.
        /// </summary>
        public virtual ICollection<ReturnedInvoiceItem> ReturnedInvoiceItem1 { get; set; }
        public virtual ReturnedInvoiceItem ReturnedInvoiceItem2 { get; set; }
        public virtual ICollection<ReturnedInvoiceItemAdditionFactor> ReturnedInvoiceItemAdditionFactor { get; set; }
    }
}
