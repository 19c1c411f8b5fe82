/*
 * Entity for INV.InventoryReceiptItem, one line of an InventoryReceipt. Each line names an Item
 * and carries its quantities, price, tax, duty, transport costs and optional currency fields. It
 * can reference a purchase invoice item, an inventory delivery item, a product order and other
 * receipt items of the same type. Fee, NetPrice, ReturnedFee and ReturnedNetPrice are computed by
 * the database and only read back.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryReceiptItem")]
public class InventoryReceiptItem
{
    public InventoryReceiptItem()
    {
        // InventoryReceiptItem1 is a collection of receipt items and InventoryReceiptItem2 a
        // single one. Both have this same type, so a line can be linked to other lines of its
        // kind, and the collection starts empty.
        this.InventoryReceiptItem1 = new HashSet<InventoryReceiptItem>();
        this.VoucherItemTracking = new HashSet<VoucherItemTracking>();
    }
    
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryReceiptItemID { get; set; }
    /// <summary>
    /// InventoryReceiptRef joins the line to its header; RowNumber orders it within that receipt.
    /// </summary>
    public int InventoryReceiptRef { get; set; }
    public bool IsReturn { get; set; }
    public int RowNumber { get; set; }
    /// <summary>
    /// Base and ReturnBase are nullable ints; null leaves the line without that link.
    /// </summary>
    public Nullable<int> Base { get; set; }
    public Nullable<int> ReturnBase { get; set; }
    public int ItemRef { get; set; }
    public Nullable<int> TracingRef { get; set; }
    /// <summary>
    /// Quantity and RemainingQuantity are required, while the secondary-unit quantities are
    /// nullable. Code working with the secondary unit must allow for null.
    /// </summary>
    public decimal Quantity { get; set; }
    public Nullable<decimal> SecondaryQuantity { get; set; }
    public decimal RemainingQuantity { get; set; }
    public Nullable<decimal> RemainingSecondaryQuantity { get; set; }
    /// <summary>
    /// The currency fields are all nullable, so a line may carry no currency data at all.
    /// </summary>
    public Nullable<int> CurrencyRef { get; set; }
    public Nullable<decimal> CurrencyRate { get; set; }
    public Nullable<decimal> CurrencyValue { get; set; }
    public Nullable<decimal> Price { get; set; }
    public Nullable<decimal> Tax { get; set; }
    public Nullable<decimal> Duty { get; set; }
    public Nullable<decimal> TransportPrice { get; set; }
    public Nullable<decimal> TransportTax { get; set; }
    public Nullable<decimal> TransportDuty { get; set; }

    [StringLength(250)]
    public string TransportDescription { get; set; }

    [StringLength(4000)]
    public string Description { get; set; }

    [StringLength(4000)]
    public string Description_En { get; set; }
    public int Version { get; set; }
    public Nullable<int> BasePurchaseInvoiceItemRef { get; set; }

    [StringLength(250)]
    public string ParityCheck { get; set; }
    public Nullable<int> ProductOrderRef { get; set; }
    public Nullable<int> InventoryDeliveryItemRef { get; set; }
    public Nullable<int> WeighingRef { get; set; }
    public Nullable<decimal> TaxCurrencyValue { get; set; }
    public Nullable<decimal> DutyCurrencyValue { get; set; }
    public Nullable<decimal> ReturnedPrice { get; set; }

    /// <summary>
    /// This computed column is filled by the database. EF neither sends it on insert nor update and
    /// reloads it after saving.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> Fee { get; set; }

    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> NetPrice { get; set; }

    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> ReturnedFee { get; set; }

    /// <summary>
    /// ReturnedNetPrice is computed like NetPrice. Values set in code are not persisted.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> ReturnedNetPrice { get; set; }
    public Nullable<int> OtherCostsAmount { get; set; }
    public Nullable<int> ServiceInventoryPurchaseInvoiceRef { get; set; }
    public Nullable<int> ImportOrderFinalFee { get; set; }
    public Nullable<int> BaseImportPurchaseInvoiceItemRef { get; set; }
    
    public virtual Currency Currency { get; set; }
    public virtual InventoryDeliveryItem InventoryDeliveryItem { get; set; }
    public virtual InventoryPurchaseInvoiceItem InventoryPurchaseInvoiceItem { get; set; }
    /// <summary>
    /// Two references of the same type, InventoryPurchaseInvoiceItem and
    /// InventoryPurchaseInvoiceItem1, are separate relationships. They match the two receipt-item
    /// collections on InventoryPurchaseInvoiceItem.
    /// </summary>
    public virtual InventoryPurchaseInvoiceItem InventoryPurchaseInvoiceItem1 { get; set; }
    public virtual InventoryReceipt InventoryReceipt { get; set; }
    public virtual PurchaseInvoiceItem PurchaseInvoiceItem { get; set; }
    public virtual Item Item { get; set; }
    public virtual ProductOrder ProductOrder { get; set; }
    public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem1 { get; set; }
    public virtual InventoryReceiptItem InventoryReceiptItem2 { get; set; }
    public virtual Tracing Tracing { get; set; }
    public virtual ICollection<VoucherItemTracking> VoucherItemTracking { get; set; }
    
}
