namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// The quotation to turn into an invoice, and the user (by id or email) who does it.
    /// </summary>
    public class GenerateQuotationToInvoiceByQuotationId : ViewModelsToken
    {
        public int? QuotationId { get; set; }
        public string Email { get; set; }
        public int? Creator { get; set; }
    }
}
