using static LorviVan.ViewModels.Nornevel.ViewModelQuotationDasht;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A quotation as printed: the header row with the customer's details, its lines, the company
    /// settings and the sale types.
    /// </summary>
    public class ViewModelQuotationPDF
    {
        public int QuotationId { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal? NetPrice { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string PartyAddress { get; set; }
        public string CustomerPhone { get; set; }
        public List<ViewModelQuotationItem> QuotationItem { get; set; }
        public ViewModelsNornevelConfigurationItem ConfigurationItem { get; set; }
        public string SaleTypes { get; set; }
    }
}
