/*
 * Maps one repair line in AST.RepairItem that ties a repair to an asset, an asset transaction and
 * a cost part. It carries the depreciation settings and total cost recorded for that asset from
 * EffectiveDate. The constructor starts the related purchase invoice collection empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.RepairItem")]
    public class RepairItem
    {
        public RepairItem()
        {
            this.AssetRelatedPurchaseInvoice = new HashSet<AssetRelatedPurchaseInvoice>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RepairItemId { get; set; }
        /// <summary>
        /// RepairRef, AssetRef and AssetTransactionRef are non-nullable, so each line must carry a
        /// value for all three and none can be left empty.
        /// </summary>
        public int RepairRef { get; set; }
        public int AssetRef { get; set; }
        public int CostPartRef { get; set; }
        public int CostPartType { get; set; }
        public int AssetTransactionRef { get; set; }
        public int DepreciationMethodType { get; set; }
        public decimal DepreciationRate { get; set; }
        public decimal UsefulLife { get; set; }
        public decimal MaxDepreciableBookValue { get; set; }
        public decimal SalvageValue { get; set; }
        public decimal TotalCost { get; set; }
        public System.DateTime EffectiveDate { get; set; }
    
        public virtual Asset Asset { get; set; }
        public virtual ICollection<AssetRelatedPurchaseInvoice> AssetRelatedPurchaseInvoice { get; set; }
        public virtual AssetTransaction AssetTransaction { get; set; }
        public virtual Repair Repair { get; set; }
    }
}
