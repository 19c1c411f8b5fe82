/*
 * Entity Framework entity that links a price, both in its own currency and in the base currency,
 * to an acquisition receipt item, a repair item, an asset purchase invoice item or a purchase
 * invoice item.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.AssetRelatedPurchaseInvoice")]
public class AssetRelatedPurchaseInvoice
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AssetRelatedPurchaseInvoiceId { get; set; }

    /// <summary>
    /// All four references are nullable, so one row may set any subset of them.
    /// </summary>
    public int? AssetPurchaseInvoiceItemRef { get; set; }

    public int? AcquisitionReceiptItemRef { get; set; }

    public int? RepairItemRef { get; set; }

    public decimal Price { get; set; }

    public decimal PriceInBaseCurrency { get; set; }

    public int? PurchaseInvoiceItemRef { get; set; }

    public virtual AcquisitionReceiptItem AcquisitionReceiptItem { get; set; }

    public virtual InventoryPurchaseInvoiceItem InventoryPurchaseInvoiceItem { get; set; }

    public virtual PurchaseInvoiceItem PurchaseInvoiceItem { get; set; }

    public virtual RepairItem RepairItem { get; set; }
}
