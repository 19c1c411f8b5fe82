/*
 * Maps one line of an Unuseable document. The line links an asset, its parent document and an
 * asset transaction, and carries a row number.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("AST.UnuseableItem")]
    public class UnuseableItem
    {
        /// <summary>
        /// The caller supplies the key because the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UnuseableItemId { get; set; }
        public int AssetRef { get; set; }
        public int UnuseableRef { get; set; }
        public int RowNumber { get; set; }
        public int AssetTransactionRef { get; set; }
    
        public virtual Asset Asset { get; set; }
        public virtual AssetTransaction AssetTransaction { get; set; }
        public virtual Unuseable Unuseable { get; set; }
    }
}
