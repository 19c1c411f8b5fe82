/*
 * Maps CNT.Cost, a numbered cost with a bilingual title, an optional SLRef, a Version, audit
 * fields and the cost statement items that point at it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.Cost")]
    public class Cost
    {
        /// <summary>
        /// The items set starts empty, not null, so a new cost can take children without a null
        /// check.
        /// </summary>
        public Cost()
        {
            CostStatementItem = new HashSet<CostStatementItem>();
        }

        /// <summary>
        /// The application sets this key, not the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CostID { get; set; }

        public int Number { get; set; }

        [StringLength(250)]
        public string Title { get; set; }

        [StringLength(250)]
        public string Title_En { get; set; }

        /// <summary>
        /// Nullable, so a cost may have no SLRef value.
        /// </summary>
        public int? SLRef { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual Account Account { get; set; }

        public virtual ICollection<CostStatementItem> CostStatementItem { get; set; }
    }
}
