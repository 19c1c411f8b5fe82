/*
 * Maps CNT.ContractRelatedPurchaseInvoice, a link row joining one InventoryPurchaseInvoice to one
 * Tender through two required int references, with an application-assigned key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractRelatedPurchaseInvoice")]
    public class ContractRelatedPurchaseInvoice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractRelatedPurchaseInvoiceId { get; set; }

        public int PurchaseInvoiceRef { get; set; }

        public int TenderRef { get; set; }

        public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }

        public virtual Tender Tender { get; set; }
    }
}
