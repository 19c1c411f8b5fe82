/*
 * Holds one quotation line's item, stock, tracing, quantities and amounts, most with base-currency
 * partners; because it derives from ViewModelsToken, each line also carries the token fields.
 */
namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// One quotation line as a request sends it: the item by ItemRef or Code, and its amounts.
    /// </summary>
    public class ViewModelMainQuotationItem : ViewModelsToken
    {
        public int? QuotationRef { get; set; }
        public int? ItemRef { get; set; }
        /// <summary>
        /// An item code as text, for requests that name the item by code instead of by ItemRef.
        /// </summary>
        public string Code { get; set; }
        public int? TracingRef { get; set; }
        public int? StockRef { get; set; }
        /// <summary>
        /// All quantities and amounts are nullable, so an omitted one stays null.
        /// </summary>
        public decimal? Quantity { get; set; }
        public decimal? SecondaryQuantity { get; set; }
        public decimal? Fee { get; set; }
        public decimal? Price { get; set; }
        public decimal? PriceInBaseCurrency { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DiscountInBaseCurrency { get; set; }
        /// <summary>
        /// CustomerDiscount and CustomerDiscountRate have no base-currency partners, unlike Price,
        /// Discount, Addition, Tax, Duty and NetPrice.
        /// </summary>
        public decimal? CustomerDiscount { get; set; }
        public decimal? CustomerDiscountRate { get; set; }
        public decimal? Addition { get; set; }
        public decimal? AdditionInBaseCurrency { get; set; }
        public decimal? Tax { get; set; }
        public decimal? TaxInBaseCurrency { get; set; }
        public decimal? Duty { get; set; }
        public decimal? DutyInBaseCurrency { get; set; }
        public decimal? NetPrice { get; set; }
        public decimal? NetPriceInBaseCurrency { get; set; }
        public string Description { get; set; }
    }
}
