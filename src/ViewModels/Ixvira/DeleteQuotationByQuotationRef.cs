/*
 * Carries a nullable quotation id, plus whatever ViewModelsToken contributes.
 */
namespace LorviVan.ViewModels.Ixvira;

public class DeleteQuotationByQuotationRef : ViewModelsToken
{
    public int? QuotationId { get; set; }
}
