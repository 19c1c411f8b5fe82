/*
 * Binary-column entity for table FMK.CheckDataParityItem, identified by the pair Column1 and
 * Column2, with a navigation back to CheckDataParity.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.CheckDataParityItem")]
    public class CheckDataParityItem
    {
        /// <summary>
        /// Column Order 0 and 1 fix the position of each part in the composite key.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [MaxLength(100)]
        public byte[] Column1 { get; set; }

        [Key]
        [Column(Order = 1)]
        [MaxLength(100)]
        public byte[] Column2 { get; set; }

        /// <summary>
        /// Unlike the other columns it has no length limit.
        /// </summary>
        [Required]
        public byte[] Column3 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column4 { get; set; }

        [Required]
        [MaxLength(100)]
        public byte[] Column5 { get; set; }

        public virtual CheckDataParity CheckDataParity { get; set; }
    }
}
