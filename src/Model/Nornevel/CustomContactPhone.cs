/*
 * Maps MSG.CustomContactPhone, one phone number of a custom contact, with a flag that marks the
 * main number.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.CustomContactPhone")]
    public class CustomContactPhone
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CustomContactPhoneId { get; set; }

        public int CustomContactRef { get; set; }

        /// <summary>
        /// Limited to 11 characters, so longer numbers fail validation.
        /// </summary>
        [Required]
        [StringLength(11)]
        public string Phone { get; set; }

        public bool IsMain { get; set; }

        public virtual CustomContact CustomContact { get; set; }
    }
}
