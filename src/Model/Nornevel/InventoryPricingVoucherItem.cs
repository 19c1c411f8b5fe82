/*
 * Entity for INV.InventoryPricingVoucherItem. Each row ties one inventory voucher item
 * (InventoryVoucherItemRef) to its parent InventoryPricingVoucher through
 * InventoryPricingVoucherRef. The database does not generate the ID, so the caller assigns it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;

    [Table("INV.InventoryPricingVoucherItem")]
    public class InventoryPricingVoucherItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InventoryPricingVoucherItemID { get; set; }
        public int InventoryPricingVoucherRef { get; set; }
        public int InventoryVoucherItemRef { get; set; }
        public int Version { get; set; }
        
        public virtual InventoryPricingVoucher InventoryPricingVoucher { get; set; }
}
