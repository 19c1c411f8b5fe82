/*
 * Carries a nullable party id, plus whatever ViewModelsToken contributes.
 */
namespace LorviVan.ViewModels.Ixvira;

public class DeleteViewModel : ViewModelsToken
{
    public int? PartyId { get; set; }
}
