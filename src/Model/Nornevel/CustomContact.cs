/*
 * Maps MSG.CustomContact, a named contact with optional marriage and birth dates and audit fields;
 * the contact's phone numbers are stored as CustomContactPhone rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.CustomContact")]
    public class CustomContact
    {
        /// <summary>
        /// The phone set starts empty, so numbers can be added to a new contact before saving.
        /// </summary>
        public CustomContact()
        {
            CustomContactPhone = new HashSet<CustomContactPhone>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CustomContactId { get; set; }

        /// <summary>
        /// Validation requires a non-empty FullName of at most 250 characters.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string FullName { get; set; }

        public DateTime? MarriageDate { get; set; }

        public DateTime? BirthDate { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual ICollection<CustomContactPhone> CustomContactPhone { get; set; }
    }
}
