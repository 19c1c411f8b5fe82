/*
 * Pairs one Quotation entity with one QuotationItem entity in a single token-derived model.
 */
using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Ixvira;

public class ViewModelMainQuotationUpdate : ViewModelsToken
{
    public Quotation Quotation { get; set; }
    public QuotationItem QuotationItem { get; set; }
}
