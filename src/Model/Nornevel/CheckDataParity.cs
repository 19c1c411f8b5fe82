/*
 * Entity for table FMK.CheckDataParity built from five binary columns of at most 100 bytes each,
 * keyed on Column1. It owns a collection of CheckDataParityItem rows.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.CheckDataParity")]
    public class CheckDataParity
    {
        public CheckDataParity()
        {
            // Starts empty so child rows can be attached without a null check.
            CheckDataParityItem = new HashSet<CheckDataParityItem>();
        }

        /// <summary>
        /// The key is binary, so rows match on the exact byte content of Column1.
        /// </summary>
        [Key]
        [MaxLength(100)]
        public byte[] Column1 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column2 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column3 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column4 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column5 { get; set; }

        public virtual ICollection<CheckDataParityItem> CheckDataParityItem { get; set; }
    }
}
