/*
 * Maps FMK.LookupLocale, which holds one localized Title for each lookup and locale name.
 */
namespace LorviVan.Model.Nornevel
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FMK.LookupLocale")]
    public partial class LookupLocale
    {
        /// <summary>
        /// LookupRef and LocaleName form the composite key in that column order, so each lookup has
        /// at most one title per locale.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int LookupRef { get; set; }
        [Key]
        [Column(Order = 1)]
        [StringLength(150)]
        public string LocaleName { get; set; }
        [Required]
        [StringLength(100)]
        public string Title { get; set; }
    
        public virtual Lookup Lookup { get; set; }
    }
}
