/*
 * Wraps a List of Nornevel InvoiceItem entities under a singular property name.
 */
using System.Collections.Generic;
using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Ixvira;

public class ViewModelMainInvoiceItemList : ViewModelsToken
{
    public List<Model.Nornevel.InvoiceItem> InvoiceItem { get; set; }
}
