/*
 * Entity for table CNT.Coefficient: a coded, titled percentage with a type, a nature, an optional
 * SLRef account link and audit fields. It also holds the contract and status coefficient items
 * that use it.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.Coefficient")]
    public class Coefficient
    {
        public Coefficient()
        {
            // Both sets start empty so items can be attached to a new coefficient at once.
            ContractCoefficientItem = new HashSet<ContractCoefficientItem>();
            StatusCoefficientItem = new HashSet<StatusCoefficientItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CoefficientID { get; set; }

        public int Code { get; set; }

        /// <summary>
        /// Required and limited to 50 characters, as is Title_En.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Title { get; set; }

        [Required]
        [StringLength(50)]
        public string Title_En { get; set; }

        /// <summary>
        /// Unlike the decimal amounts elsewhere, a float holds a binary approximation, so a value
        /// such as 0.1 is not stored exactly.
        /// </summary>
        public float Percent { get; set; }

        public int Type { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int? SLRef { get; set; }

        public int Nature { get; set; }

        public virtual Account Account { get; set; }

        public virtual ICollection<ContractCoefficientItem> ContractCoefficientItem { get; set; }

        public virtual ICollection<StatusCoefficientItem> StatusCoefficientItem { get; set; }
    }
}
