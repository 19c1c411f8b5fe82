using static LorviVan.Model.DTO.DataModelReceipt;

namespace LorviVan.ViewModels.Nornevel.ViewModelReceiptHeader
{
    /// <summary>
    /// A draft line of a receipt as RPA.vwReceiptDraft shows it: the stored row.
    /// </summary>
    public class ViewModelReceiptDraft : DataModelReceiptDraft
    {
    }
}
