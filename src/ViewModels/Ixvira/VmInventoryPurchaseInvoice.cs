using Microsoft.AspNetCore.Http;
using LorviVan.Model.Nornevel;


namespace LorviVan.ViewModels.Ixvira
{
    // شامل 2 متغیر, فاکتورهای خرید و آیتم های درون فاکتور های خرید 
    public class VmInventoryPurchaseInvoice : ViewModelsToken
	{
		/// <summary>
		/// The header and its lines travel as two separate members, so nothing here ties each line
		/// to this header; callers must keep them consistent.
		/// </summary>
		public InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
		public List<InventoryPurchaseInvoiceItem> InventoryPurchaseInvoiceItem { get; set; }
	}
}
