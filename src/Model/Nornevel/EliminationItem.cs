/*
 * Maps a row of the AST.EliminationItem table, tying one asset to one Elimination header with
 * optional descriptions.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.EliminationItem")]
    public class EliminationItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EliminationItemID { get; set; }

        public int AssetRef { get; set; }

        public int EliminationRef { get; set; }

        [StringLength(255)]
        public string Description { get; set; }

        [StringLength(255)]
        public string Description_En { get; set; }

        /// <summary>
        /// This keeps only a raw key; unlike AssetRef and EliminationRef, it has no navigation
        /// property.
        /// </summary>
        public int AssetTransactionRef { get; set; }


        public virtual Asset Asset { get; set; }

        public virtual Elimination Elimination { get; set; }
    }
}
