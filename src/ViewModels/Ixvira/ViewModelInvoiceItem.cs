/*
 * Holds one invoice line's item, stock, quantity and money columns.
 */
namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// One line of a ViewModelMainInvoice; QuotationItemRef names the quotation line it comes from.
    /// </summary>
    public class ViewModelInvoiceItem
    {
        /// <summary>
        /// ItemRef, Quantity, Fee, Price and NetPrice are not nullable, so omitted values arrive as
        /// zero; the nullable amounts can tell absence apart from zero.
        /// </summary>
        public int ItemRef { get; set; }
        public int? StockRef { get; set; }
        public decimal Quantity { get; set; }
        public decimal Fee { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? CustomerDiscount { get; set; }
        public decimal? CustomerDiscountRate { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal NetPrice { get; set; }
        /// <summary>
        /// Null when no quotation line is given.
        /// </summary>
        public int? QuotationItemRef { get; set; }
        public string Description { get; set; }
    }
}
