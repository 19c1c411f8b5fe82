/*
 * Carries one receipt header id, plus the inherited token fields.
 */
namespace LorviVan.ViewModels.Ixvira
{
    public class GetReceiptById : ViewModelsToken
    {
        public int ReceiptHeaderId { get; set; }
    }
}
