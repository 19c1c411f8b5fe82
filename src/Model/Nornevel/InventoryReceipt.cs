/*
 * Entity for INV.InventoryReceipt, the header of a receipt into the Stock named by StockRef.
 * Besides its number, date and totals, it carries optional base references: a purchase invoice, an
 * inventory delivery and an import purchase invoice. Navigation properties are declared for
 * InventoryPurchaseInvoice, PurchaseInvoice and InventoryDelivery. Its lines are the
 * InventoryReceiptItem collection, which the constructor, like every other collection here, starts
 * as an empty HashSet.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryReceipt")]
public class InventoryReceipt
{
    public InventoryReceipt()
    {
        this.ContractEmployerMaterialsItem = new HashSet<ContractEmployerMaterialsItem>();
        this.BillItem = new HashSet<BillItem>();
        this.MarketingDisketteItem = new HashSet<MarketingDisketteItem>();
        this.MarketingDisketteItem1 = new HashSet<MarketingDisketteItem>();
        this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
        this.MarketingDisketteItem13961 = new HashSet<MarketingDisketteItem1396>();
        this.VatItem = new HashSet<VatItem>();
        this.VatItem1 = new HashSet<VatItem>();
        this.InventoryBalancing = new HashSet<InventoryBalancing>();
        this.InventoryReceiptItem = new HashSet<InventoryReceiptItem>();
        
    }
    
    /// <summary>
    /// The key is set by the caller before insert, not generated by the database.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryReceiptID { get; set; }
    /// <summary>
    /// IsReturn is stored on the header and again on each item. The two flags are independent
    /// columns, and nothing in these classes keeps them equal.
    /// </summary>
    public bool IsReturn { get; set; }
    public int Type { get; set; }
    public int PurchaseType { get; set; }
    public int StockRef { get; set; }
    /// <summary>
    /// Each of these nullable references holds null when no deliverer, account, voucher, payment
    /// header or transporter is linked.
    /// </summary>
    public Nullable<int> DelivererDLRef { get; set; }
    public Nullable<int> SLAccountRef { get; set; }
    public int Number { get; set; }
    public System.DateTime Date { get; set; }
    public Nullable<int> AccountingVoucherRef { get; set; }
    public Nullable<int> PaymentHeaderRef { get; set; }
    public Nullable<int> TransportBrokerSLAccountRef { get; set; }
    public Nullable<int> TransporterDLRef { get; set; }
    /// <summary>
    /// The totals are nullable, so null and zero are different states for any code that sums them.
    /// </summary>
    public Nullable<decimal> TotalPrice { get; set; }
    public Nullable<decimal> TotalTax { get; set; }
    public Nullable<decimal> TotalDuty { get; set; }
    public Nullable<decimal> TotalTransportPrice { get; set; }
    public Nullable<decimal> TotalNetPrice { get; set; }
    public int FiscalYearRef { get; set; }
    public int CreatorForm { get; set; }
    public int Creator { get; set; }
    public System.DateTime CreationDate { get; set; }
    public int LastModifier { get; set; }
    public System.DateTime LastModificationDate { get; set; }
    public int Version { get; set; }
    /// <summary>
    /// The Base…Ref columns are optional, so a receipt can exist with none of them set.
    /// </summary>
    public Nullable<int> BasePurchaseInvoiceRef { get; set; }
    public Nullable<int> BaseInventoryDeliveryRef { get; set; }
    /// <summary>
    /// The returned totals are nullable and kept apart from TotalPrice and TotalNetPrice.
    /// </summary>
    public Nullable<decimal> TotalReturnedPrice { get; set; }
    public Nullable<decimal> TotalReturnedNetPrice { get; set; }
    public Nullable<int> BaseImportPurchaseInvoiceRef { get; set; }
    
    /// <summary>
    /// Account/Account1 and DL/DL1 are two relationships each to the same type. The mapping, not
    /// these names, decides which foreign key feeds which property.
    /// </summary>
    public virtual Account Account { get; set; }
    public virtual Account Account1 { get; set; }
    public virtual DL DL { get; set; }
    public virtual DL DL1 { get; set; }
    public virtual Voucher Voucher { get; set; }
    public virtual ICollection<ContractEmployerMaterialsItem> ContractEmployerMaterialsItem { get; set; }
    public virtual FiscalYear FiscalYear { get; set; }
    public virtual ICollection<BillItem> BillItem { get; set; }
    public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem { get; set; }
    public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem1 { get; set; }
    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem13961 { get; set; }
    public virtual ICollection<VatItem> VatItem { get; set; }
    public virtual ICollection<VatItem> VatItem1 { get; set; }
    public virtual ICollection<InventoryBalancing> InventoryBalancing { get; set; }
    public virtual InventoryDelivery InventoryDelivery { get; set; }
    public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
    public virtual PurchaseInvoice PurchaseInvoice { get; set; }
    public virtual PaymentHeader PaymentHeader { get; set; }
    public virtual Stock Stock { get; set; }
    public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem { get; set; }
}
