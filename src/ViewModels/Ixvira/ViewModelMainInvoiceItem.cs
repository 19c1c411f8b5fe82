/*
 * Wraps one Nornevel InvoiceItem entity, plus whatever ViewModelsToken contributes.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class ViewModelMainInvoiceItem : ViewModelsToken
{
    public InvoiceItem InvoiceItem { get; set; }
}
