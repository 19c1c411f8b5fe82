/*
 * Carries one quotation id, and Required makes a null id fail model validation.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class GenerateQuotationToInvoice : ViewModelsToken
{
    [Required]
    public int? QuotationId { get; set; }
}
