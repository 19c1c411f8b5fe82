namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// An invoice line as read for display (the SLS.InvoiceItem columns with the item's code,
    /// title, bar code and Iran code, its unit and its stock) or as sent to be written, with the
    /// item by ItemRef or Code.
    /// </summary>
    public class ViewModelInvoiceItems
    {
        public int InvoiceItemID { get; set; }
        public int InvoiceRef { get; set; }
        public int RowID { get; set; }
        public int? ItemRef { get; set; }
        public string Code { get; set; }
        public string ItemCode { get; set; }
        public string ItemTitle { get; set; }
        public string BarCode { get; set; }
        public string IranCode { get; set; }
        public string UnitTitle { get; set; }
        public int? TracingRef { get; set; }
        public int? StockRef { get; set; }
        public string StockCode { get; set; }
        public string StockTitle { get; set; }
        public decimal Quantity { get; set; }
        public decimal? SecondaryQuantity { get; set; }
        public decimal Fee { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? CustomerDiscount { get; set; }
        public decimal? CustomerDiscountRate { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal NetPrice { get; set; }
        public int? QuotationItemRef { get; set; }
        public string Description { get; set; }
    }
}
