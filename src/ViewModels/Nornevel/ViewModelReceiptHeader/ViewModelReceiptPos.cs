using static LorviVan.Model.DTO.DataModelReceipt;

namespace LorviVan.ViewModels.Nornevel.ViewModelReceiptHeader
{
    /// <summary>
    /// A POS line of a receipt as RPA.vwReceiptPos shows it: the stored row.
    /// </summary>
    public class ViewModelReceiptPos : DataModelReceiptPos
    {
    }
}
