using LorviVan.Model.Nornevel;


namespace LorviVan.ViewModels.Ixvira
{
    // شامل 2 متغیر, رسید های انبار و آیتم های درون رسید های انبار 
    public class VmInventoryReceipt : ViewModelsToken
    {
		/// <summary>
		/// The receipt header is non-nullable while its line list is nullable, so a receipt may
		/// arrive with no lines at all and readers must check for null.
		/// </summary>
		public InventoryReceipt InventoryReceipt { get; set; }
		public List<InventoryReceiptItem>? InventoryReceiptItem { get; set; }
	}
}
