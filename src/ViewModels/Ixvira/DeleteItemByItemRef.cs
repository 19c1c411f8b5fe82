/*
 * Carries a nullable item id, plus whatever ViewModelsToken contributes.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class DeleteItemByItemRef : ViewModelsToken
{
    public int? ItemId { get; set; }
}
