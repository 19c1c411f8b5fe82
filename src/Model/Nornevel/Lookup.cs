/*
 * Maps FMK.Lookup, a list of coded entries grouped by a Type string. Each entry has titles, a
 * display order, an extra string and a three-character system value, with per-locale titles in
 * LookupLocale.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FMK.Lookup")]
    public partial class Lookup
    {
        public Lookup()
        {
            this.LookupLocale = new HashSet<LookupLocale>();
        }
    
        public int LookupID { get; set; }
        [Required]
        [StringLength(50)]
        public string Type { get; set; }
        public int Code { get; set; }
        [Required]
        [StringLength(100)]
        public string Title { get; set; }
        [StringLength(100)]
        public string Title_En { get; set; }
        public int DisplayOrder { get; set; }
        [StringLength(100)]
        public string Extra { get; set; }
        /// <summary>
        /// Inside this class a qualified name beginning with System binds to this string property,
        /// not to the namespace. Added members must use the using directive or global::System.
        /// </summary>
        [Required]
        [StringLength(3)]
        public string System { get; set; }
    
        public virtual ICollection<LookupLocale> LookupLocale { get; set; }
    }
}
