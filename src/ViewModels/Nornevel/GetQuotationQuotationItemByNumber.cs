using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A quotation found by its Number, copied from the SLS.Quotation row, with its lines and the
    /// note kept in FMK.ExtraData as Description.
    /// </summary>
    public class GetQuotationQuotationItemByNumber : Quotation
    {
    }
}
