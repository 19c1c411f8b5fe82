/*
 * Entity mapped to the POM.CustomsClearanceItem table. Each row belongs to a customs clearance
 * through CustomsClearanceRef and points to one purchase invoice item. It carries quantity,
 * amounts in document and base currency, and customs cost, tax and duty.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("POM.CustomsClearanceItem")]
public class CustomsClearanceItem
{
    public CustomsClearanceItem()
    {
        // The collection starts empty, so code can add to it on a new instance without a null
        // check.
        this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
    }

    /// <summary>
    /// DatabaseGeneratedOption.None means the database does not generate the key, so
    /// CustomsClearanceItemID must be set before insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int CustomsClearanceItemID { get; set; }

    public int CustomsClearanceRef { get; set; }

    public int RowNumber { get; set; }

    public int PurchaseInvoiceItemRef { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Currencyrate { get; set; }

    public decimal Quantity { get; set; }

    public decimal? SecondaryQuantity { get; set; }

    public decimal Amount { get; set; }

    public decimal AmountInBaseCurrency { get; set; }

    public decimal PurchaseInvoiceItemNetPrice { get; set; }

    public decimal PurchaseInvoiceItemNetPriceInBaseCurrency { get; set; }

    public decimal CustomsCost { get; set; }

    public decimal Tax { get; set; }

    public decimal Duty { get; set; }

    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }

    public virtual CustomsClearance CustomsClearance { get; set; }

    public virtual PurchaseInvoiceItem PurchaseInvoiceItem { get; set; }
}
