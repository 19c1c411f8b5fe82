/*
 * Maps a row of FMK.Keyword, an action key string whose per-locale values sit in KeywordLocale.
 */
namespace LorviVan.Model.Nornevel
{
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FMK.Keyword")]
    public partial class Keyword
    {
        public Keyword()
        {
            this.KeywordLocale = new HashSet<KeywordLocale>();
        }
    
        /// <summary>
        /// KeywordID matches the Id naming convention and has no DatabaseGenerated attribute, so
        /// Entity Framework treats it as a store-generated key.
        /// </summary>
        public int KeywordID { get; set; }
        [Required]
        [StringLength(250)]
        public string ActionKey { get; set; }
    
        public virtual ICollection<KeywordLocale> KeywordLocale { get; set; }
    }
}
