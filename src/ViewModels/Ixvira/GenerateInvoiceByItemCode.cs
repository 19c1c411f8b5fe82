using System.Collections.Generic;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A new sales invoice whose customer may be given by DL code and whose lines may name items
    /// by code.
    /// </summary>
    public class GenerateInvoiceByItemCode : ViewModelsToken
    {
        public int? QuotationRef { get; set; }
        public int? CustomerPartyRef { get; set; }
        public string CustomerPartyCode { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int? CurrencyRef { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public decimal? Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal? NetPrice { get; set; }
        public string Description { get; set; }
        public List<ViewModelInvoiceItemForInvoice> InvoiceItem { get; set; }
    }
}
