/*
 * Maps POM.Customs, a coded record with bilingual titles, a Version and audit fields, which
 * commercial orders, customs clearances and insurance policies refer to.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.Customs")]
    public class Customs
    {
        /// <summary>
        /// CommercialOrder and CommercialOrder1, like CustomsClearance and CustomsClearance1, are
        /// pairs of collections of one type, so each is the inverse of a different reference from
        /// that type to Customs. All five sets start empty.
        /// </summary>
        public Customs()
        {
            CommercialOrder = new HashSet<CommercialOrder>();
            CommercialOrder1 = new HashSet<CommercialOrder>();
            CustomsClearance = new HashSet<CustomsClearance>();
            CustomsClearance1 = new HashSet<CustomsClearance>();
            InsurancePolicy = new HashSet<InsurancePolicy>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CustomsID { get; set; }

        [Required]
        [StringLength(40)]
        public string Code { get; set; }

        [Required]
        [StringLength(1000)]
        public string Title { get; set; }

        /// <summary>
        /// The English title is capped at 100 characters while Title allows 1000, so a long title
        /// cannot always be copied across unchanged.
        /// </summary>
        [Required]
        [StringLength(100)]
        public string Title_En { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual ICollection<CommercialOrder> CommercialOrder { get; set; }

        public virtual ICollection<CommercialOrder> CommercialOrder1 { get; set; }

        public virtual ICollection<CustomsClearance> CustomsClearance { get; set; }

        public virtual ICollection<CustomsClearance> CustomsClearance1 { get; set; }

        public virtual ICollection<InsurancePolicy> InsurancePolicy { get; set; }
    }
}
