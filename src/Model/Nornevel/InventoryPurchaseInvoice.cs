/*
 * Entity for INV.InventoryPurchaseInvoice, the header of a purchase invoice. Scalar columns hold
 * the vendor, currency and rate, the totals and the audit fields. Virtual navigation properties
 * reach the related accounts, fiscal year, currency, payment header and accounting voucher, plus
 * child collections such as invoice items and receipts. Constructing an instance fills every
 * collection with an empty HashSet, so code can add children without null checks before the entity
 * is saved.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryPurchaseInvoice")]
public class InventoryPurchaseInvoice
{
    public InventoryPurchaseInvoice()
    {
        // Each set keeps only one entry if the same object instance is added twice.
        this.ContractRelatedPurchaseInvoice = new HashSet<ContractRelatedPurchaseInvoice>();
        this.BillItem = new HashSet<BillItem>();
        this.MarketingDisketteItem = new HashSet<MarketingDisketteItem>();
        this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
        this.MarketingDisketteItem13961 = new HashSet<MarketingDisketteItem1396>();
        this.VatItem = new HashSet<VatItem>();
        this.VatItem1 = new HashSet<VatItem>();
        this.InventoryPurchaseInvoiceItem = new HashSet<InventoryPurchaseInvoiceItem>();
        this.InventoryReceipt = new HashSet<InventoryReceipt>();
    }
    
    /// <summary>
    /// Key values are not database-generated. The caller must set InventoryPurchaseInvoiceID before
    /// insert, and a repeated value collides with the table's primary key.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryPurchaseInvoiceID { get; set; }
    public int VendorDLRef { get; set; }
    public int Number { get; set; }
    /// <summary>
    /// InvoiceNumber is nullable, unlike Number, so an invoice can be stored without one.
    /// </summary>
    public Nullable<int> InvoiceNumber { get; set; }
    public System.DateTime Date { get; set; }
    public int CurrencyRef { get; set; }
    public decimal CurrencyRate { get; set; }
    /// <summary>
    /// All totals are nullable, and null is a distinct state from zero. Code that sums or compares
    /// them has to handle null explicitly.
    /// </summary>
    public Nullable<decimal> TotalPrice { get; set; }
    public Nullable<decimal> TotalPriceInBaseCurrency { get; set; }
    public Nullable<decimal> TotalTax { get; set; }
    public Nullable<decimal> TotalDuty { get; set; }
    public Nullable<decimal> TotalTransportPrice { get; set; }
    public Nullable<decimal> TotalNetPrice { get; set; }
    public Nullable<decimal> TotalNetPriceInBaseCurrency { get; set; }
    public Nullable<decimal> TotalWithHoldingTaxAmount { get; set; }
    public Nullable<decimal> TotalInsuranceAmount { get; set; }
    public int FiscalYearRef { get; set; }
    public int Creator { get; set; }
    public System.DateTime CreationDate { get; set; }
    public int LastModifier { get; set; }
    public System.DateTime LastModificationDate { get; set; }
    public int Version { get; set; }
    /// <summary>
    /// The nullable Ref columns from here down are optional links; null means the invoice has no
    /// link of that kind.
    /// </summary>
    public Nullable<int> PaymentHeaderRef { get; set; }
    public int Type { get; set; }
    public Nullable<int> AccountingVoucherRef { get; set; }
    public Nullable<int> SLAccountRef { get; set; }
    public Nullable<int> CostCenterRef { get; set; }
    public Nullable<int> AssetAcquisitionPurchaseSLRef { get; set; }
    
    /// <summary>
    /// Account/Account1 and DL/DL1 each pair two properties of the same type, so each pair is two
    /// separate relationships. The properties do not say which foreign key column feeds which, so
    /// check the model mapping before relying on either.
    /// </summary>
    public virtual Account Account { get; set; }
    public virtual Account Account1 { get; set; }
    public virtual DL DL { get; set; }
    public virtual DL DL1 { get; set; }
    public virtual Voucher Voucher { get; set; }
    public virtual ICollection<ContractRelatedPurchaseInvoice> ContractRelatedPurchaseInvoice { get; set; }
    public virtual FiscalYear FiscalYear { get; set; }
    public virtual ICollection<BillItem> BillItem { get; set; }
    public virtual Currency Currency { get; set; }
    public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem { get; set; }
    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
    /// <summary>
    /// This second collection of MarketingDisketteItem1396 is a separate relationship from the one
    /// above; VatItem and VatItem1 are split the same way.
    /// </summary>
    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem13961 { get; set; }
    public virtual ICollection<VatItem> VatItem { get; set; }
    public virtual ICollection<VatItem> VatItem1 { get; set; }
    public virtual PaymentHeader PaymentHeader { get; set; }
    public virtual ICollection<InventoryPurchaseInvoiceItem> InventoryPurchaseInvoiceItem { get; set; }
    public virtual ICollection<InventoryReceipt> InventoryReceipt { get; set; }
}
