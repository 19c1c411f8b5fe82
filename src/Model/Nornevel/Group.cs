/*
 * Stores a coded, titled group in the table named "INV.Group", with audit fields and a version.
 * Both of its navigations point back at Group, so rows of this table can be linked to one another.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.Group")]
    public class Group
    {
        /// <summary>
        /// Group1 starts empty, so links can be added to a new group without a null check.
        /// </summary>
        public Group()
        {
            Group1 = new HashSet<Group>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GroupID { get; set; }

        /// <summary>
        /// Code is required and at most 4 characters long, much shorter than the 120-character
        /// titles.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string Code { get; set; } = null!;

        [Required]
        [StringLength(120)]
        public string Title { get; set; } = null!;

        [Required]
        [StringLength(120)]
        public string Title_En { get; set; } = null!;

        /// <summary>
        /// ParentRef is a non-nullable int, so every row must store some value here. Unlike
        /// Grouping.ParentGroupRef, it cannot hold null.
        /// </summary>
        public int ParentRef { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual ICollection<Group> Group1 { get; set; }

        /// <summary>
        /// Group2 is declared non-nullable with null!, so code that reads it expects it to have
        /// been loaded.
        /// </summary>
        public virtual Group Group2 { get; set; } = null!;
    }
}
