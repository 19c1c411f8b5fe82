/*
 * Wraps a list of ViewModelMainQuotationItem models under a property of the same name.
 */
using System.Collections.Generic;
using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Ixvira;

public class ViewModelQuotationItemList : ViewModelsToken
{
    public List<ViewModelMainQuotationItem> ViewModelMainQuotationItem { get; set; }
}
