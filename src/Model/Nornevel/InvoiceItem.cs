/*
 * Maps one SLS.InvoiceItem row, an invoice line carrying quantity, fee, price, discount, addition,
 * tax and duty figures, many stored twice: once as entered and once in base currency. Nullable
 * columns hold amounts a line may lack, and the database fills NetPrice. Unlike the other entities
 * here, it declares no navigation properties, only plain reference IDs.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("SLS.InvoiceItem")]
    public class InvoiceItem
    {
        /// <summary>
        /// Unlike the other keys in these entities, this one has no DatabaseGeneratedOption.None,
        /// so EF's convention for an int key applies and treats it as database-generated on insert.
        /// </summary>
        public int InvoiceItemID { get; set; }
        public int InvoiceRef { get; set; }
        public int RowID { get; set; }
        public string Code { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public Nullable<int> StockRef { get; set; }
        public decimal Quantity { get; set; }
        public Nullable<decimal> BankFeeForCurrencySale { get; set; }
        public Nullable<decimal> BankFeeForCurrencySaleInBaseCurrency { get; set; }
        public Nullable<decimal> SecondaryQuantity { get; set; }
        public decimal Fee { get; set; }
        public decimal Price { get; set; }
        public decimal PriceInBaseCurrency { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountInBaseCurrency { get; set; }
        public decimal PriceInfoDiscountRate { get; set; }
        public decimal PriceInfoPriceDiscount { get; set; }
        public decimal PriceInfoPercentDiscount { get; set; }
        public Nullable<decimal> CustomerDiscount { get; set; }
        public Nullable<decimal> CustomerDiscountRate { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        public decimal NetPriceInBaseCurrency { get; set; }
        public Nullable<decimal> Rate { get; set; }
        public Nullable<int> QuotationItemRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public Nullable<int> DiscountInvoiceItemRef { get; set; }
        public Nullable<int> ProductPackRef { get; set; }
        public Nullable<decimal> ProductPackQuantity { get; set; }
        public decimal AggregateAmountDiscountRate { get; set; }
        public decimal AggregateAmountPriceDiscount { get; set; }
        public decimal AggregateAmountPercentDiscount { get; set; }
        public Nullable<int> OrderItemRef { get; set; }
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }
        public Nullable<int> DiscountItemGroupRef { get; set; }
        /// <summary>
        /// Computed tells EF never to write this column and to read it back after insert or update,
        /// so assigning NetPrice in code does not change the stored value.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }
        
        /// <summary>
        /// These five strings carry no length annotation, so validation puts no limit on their
        /// size.
        /// </summary>
        public string ItemCode { get; set; }
        public string ItemTitle { get; set; }
        public string StockCode { get; set; }
        public string StockTitle { get; set; }
        public string UnitTitle { get; set; }
        
    }
}
