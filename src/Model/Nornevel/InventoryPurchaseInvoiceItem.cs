/*
 * Entity for INV.InventoryPurchaseInvoiceItem, one line of an InventoryPurchaseInvoice joined
 * through InventoryPurchaseInvoiceRef that names an Item through ItemRef. Most amounts come in
 * pairs: one in the invoice currency and one InBaseCurrency. Several base-currency transport
 * values and NetPrice are computed by the database and only read back. Receipt items, asset links
 * and other-cost items hang off each line as collections that the constructor starts empty.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryPurchaseInvoiceItem")]
public class InventoryPurchaseInvoiceItem
{
    public InventoryPurchaseInvoiceItem()
    {
        this.AssetRelatedPurchaseInvoice = new HashSet<AssetRelatedPurchaseInvoice>();
        this.InventoryReceiptItem = new HashSet<InventoryReceiptItem>();
        InventoryReceiptItem1 = new HashSet<InventoryReceiptItem>();
        this.PurchaseOtherCostItem = new HashSet<PurchaseOtherCostItem>();
    }
    
    /// <summary>
    /// The caller assigns this key; the database does not generate it.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryPurchaseInvoiceItemID { get; set; }
    public int InventoryPurchaseInvoiceRef { get; set; }
    public int RowNumber { get; set; }
    public int ItemRef { get; set; }
    public decimal Quantity { get; set; }
    public Nullable<decimal> SecondaryQuantity { get; set; }
    /// <summary>
    /// RemainingQuantity is stored apart from Quantity and is not derived from it here, so whoever
    /// writes the row sets both.
    /// </summary>
    public decimal RemainingQuantity { get; set; }
    public Nullable<decimal> RemainingSecondaryQuantity { get; set; }
    public decimal CurrencyRate { get; set; }
    public decimal Fee { get; set; }
    public Nullable<decimal> FeeInBaseCurrency { get; set; }
    public decimal Price { get; set; }
    public Nullable<decimal> PriceInBaseCurrency { get; set; }
    public Nullable<decimal> Discount { get; set; }
    public Nullable<decimal> DiscountInBaseCurrentcy { get; set; }
    public Nullable<decimal> Addition { get; set; }
    public Nullable<decimal> AdditionInBaseCurrency { get; set; }
    public Nullable<decimal> Tax { get; set; }
    public Nullable<decimal> TaxInBaseCurrency { get; set; }
    public Nullable<decimal> Duty { get; set; }
    public Nullable<decimal> DutyInBaseCurrency { get; set; }
    public Nullable<decimal> TransportPrice { get; set; }

    /// <summary>
    /// This is a computed column. EF does not send the value on insert or update and reads it back
    /// after saving, so anything assigned in code is replaced by the database's value.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> TransportPriceInBaseCurrency { get; set; }
    public Nullable<decimal> TransportTax { get; set; }

    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> TransportTaxInBaseCurrency { get; set; }
    public Nullable<decimal> TransportDuty { get; set; }

    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> TransportDutyInBaseCurrency { get; set; }

    /// <summary>
    /// StringLength caps the text at 250 characters, both for validation and for the column size.
    /// </summary>
    [StringLength(250)]
    public string TransportDescription { get; set; }
    public Nullable<decimal> NetPriceInBaseCurrency { get; set; }

    [StringLength(500)]
    public string Description { get; set; }

    /// <summary>
    /// Description_En has the same 500-character limit as Description.
    /// </summary>
    [StringLength(500)]
    public string Description_En { get; set; }
    public int Version { get; set; }
    public Nullable<int> CostServiceAccountSLRef { get; set; }
    public Nullable<decimal> InsuranceAmount { get; set; }
    public Nullable<decimal> InsuranceAmountInBaseCurrency { get; set; }
    public Nullable<decimal> WithHoldingTaxAmount { get; set; }
    public Nullable<decimal> WithHoldingTaxAmountInBaseCurrency { get; set; }
    public Nullable<int> TracingRef { get; set; }

    /// <summary>
    /// NetPrice is also database-computed. Read it after SaveChanges has reloaded it, not from a
    /// value set in code.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
    public Nullable<decimal> NetPrice { get; set; }
    
    public virtual ICollection<AssetRelatedPurchaseInvoice> AssetRelatedPurchaseInvoice { get; set; }
    public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
    public virtual Item Item { get; set; }
    public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem { get; set; }
    /// <summary>
    /// InventoryReceiptItem and InventoryReceiptItem1 are two distinct relationships to receipt
    /// items. On the receipt side, InventoryReceiptItem likewise holds two references back:
    /// InventoryPurchaseInvoiceItem and InventoryPurchaseInvoiceItem1.
    /// </summary>
    public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem1 { get; set; }
    public virtual Tracing Tracing { get; set; }
    public virtual ICollection<PurchaseOtherCostItem> PurchaseOtherCostItem { get; set; }
}
