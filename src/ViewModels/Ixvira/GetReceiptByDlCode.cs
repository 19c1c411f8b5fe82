/*
 * Carries a ledger code as text, plus the inherited token fields.
 */
namespace LorviVan.ViewModels.Ixvira
{
    public class GetReceiptByDlCode : ViewModelsToken
    {
        public string DlCode { get; set; }
    }
}
