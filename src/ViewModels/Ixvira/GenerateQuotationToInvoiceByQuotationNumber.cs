namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// The quotation, by its Number, to turn into an invoice, and the user (by id or email) who
    /// does it.
    /// </summary>
    public class GenerateQuotationToInvoiceByQuotationNumber : ViewModelsToken
    {
        public int? Number { get; set; }
        public string Email { get; set; }
        public int? Creator { get; set; }
    }
}
