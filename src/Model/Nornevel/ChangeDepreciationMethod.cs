/*
 * Header entity for table AST.ChangeDepreciationMethod: a dated, numbered record tied to an asset,
 * an asset transaction and a fiscal year. It owns a set of ChangeDepreciationMethodItem rows,
 * which are reached through its collection, and carries version and audit fields.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.ChangeDepreciationMethod")]
    public class ChangeDepreciationMethod
    {
        public ChangeDepreciationMethod()
        {
            // The set starts empty so items can be added to a new header without a null check.
            // Duplicates are judged by reference, so only re-adding the same instance is ignored.
            ChangeDepreciationMethodItem = new HashSet<ChangeDepreciationMethodItem>();
        }

        /// <summary>
        /// The database does not generate this id, so it must be set before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ChangeDepreciationMethodId { get; set; }

        public DateTime Date { get; set; }

        public int Number { get; set; }

        public int AssetRef { get; set; }

        public int AssetTransactionRef { get; set; }

        public int FiscalYearRef { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        [StringLength(4000)]
        public string Description_En { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual AssetTransaction AssetTransaction { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<ChangeDepreciationMethodItem> ChangeDepreciationMethodItem { get; set; }
    }
}
