using System.Collections.Generic;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A sales invoice (or sales return) header with its lines, as a request sends it or as it is
    /// built from a quotation.
    /// </summary>
    public class ViewModelMainInvoice : ViewModelsToken
    {
        public int? QuotationRef { get; set; }
        public int CustomerPartyRef { get; set; }
        public string CustomerRealName { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int? Number { get; set; }
        public DateTime? Date { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public decimal Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal NetPrice { get; set; }
        public int Rate { get; set; }
        public string Description { get; set; }
        public List<ViewModelInvoiceItem> InvoiceItem { get; set; }
    }
}
