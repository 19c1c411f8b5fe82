/*
 * Entity mapped to the INV.InventoryPricingVoucher table. Each row links one inventory voucher,
 * identified by the pair InventoryVoucherType and InventoryVoucherRef, to an InventoryPricing. Its
 * item rows are held in a child collection.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryPricingVoucher")]
public class InventoryPricingVoucher
{
    public InventoryPricingVoucher()
    {
        this.InventoryPricingVoucherItem = new HashSet<InventoryPricingVoucherItem>();
    }
    
    /// <summary>
    /// The database does not generate this key, so the caller must assign InventoryPricingVoucherID
    /// before the row is inserted.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryPricingVoucherID { get; set; }
    public int InventoryPricingRef { get; set; }
    public int RowNumber { get; set; }
    public int InventoryVoucherType { get; set; }
    public int InventoryVoucherRef { get; set; }
    public int Number { get; set; }
    public System.DateTime Date { get; set; }
    public int Version { get; set; }
    
    public virtual InventoryPricing InventoryPricing { get; set; }
    public virtual ICollection<InventoryPricingVoucherItem> InventoryPricingVoucherItem { get; set; }
}
