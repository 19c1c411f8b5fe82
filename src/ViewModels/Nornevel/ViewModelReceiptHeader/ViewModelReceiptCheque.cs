using static LorviVan.Model.DTO.DataModelReceipt;

namespace LorviVan.ViewModels.Nornevel.ViewModelReceiptHeader
{
    /// <summary>
    /// A cheque line of a receipt as RPA.vwReceiptCheque shows it: the stored row.
    /// </summary>
    public class ViewModelReceiptCheque : DataModelCheque
    {
    }
}
