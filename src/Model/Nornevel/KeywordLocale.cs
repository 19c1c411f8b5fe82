/*
 * Maps FMK.KeywordLocale, which holds one localized Value for each keyword and locale name.
 */
namespace LorviVan.Model.Nornevel
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FMK.KeywordLocale")]
    public partial class KeywordLocale
    {
        /// <summary>
        /// KeywordRef and LocaleName form a composite key in the order Column Order sets, so a
        /// keyword has at most one value per locale.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int KeywordRef { get; set; }
        [Key]
        [Column(Order = 1)]
        [StringLength(150)]
        public string LocaleName { get; set; }
        [Required]
        [StringLength(500)]
        public string Value { get; set; }
    
        public virtual Keyword Keyword { get; set; }
    }
}
