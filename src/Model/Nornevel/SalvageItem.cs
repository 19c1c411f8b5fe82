/*
 * Maps one AST.SalvageItem line that links an asset to its Salvage header through SalvageRef, with
 * bilingual descriptions and the asset transaction it belongs to. Unlike SaleItem, it records no
 * amounts.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.SalvageItem")]
    public class SalvageItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SalvageItemID { get; set; }
        public int AssetRef { get; set; }
        public int SalvageRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public int AssetTransactionRef { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual Salvage Salvage { get; set; }
    }
}
