namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A quotation header found by its Number, with its customer by ref or DL code; also read
    /// straight from SLS.Quotation rows.
    /// </summary>
    public class UpdateQuotationByNumber : ViewModelsToken
    {
        public int? QuotationId { get; set; }
        public int? CustomerPartyRef { get; set; }
        public string CustomerPartyCode { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? Number { get; set; }
        public DateTime Date { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public decimal? Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal? NetPrice { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
    }
}
