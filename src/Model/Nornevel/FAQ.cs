/*
 * Holds one FAQ entry for the table named "FMK.FAQ": a required question and answer, a Location
 * and Key string, and three plain integer fields, two referring to a club FAQ and its version.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.FAQ")]
    public class FAQ
    {
        /// <summary>
        /// The database does not generate FAQID, so the caller must assign it before the row is
        /// inserted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FAQID { get; set; }

        public int ClubFAQRef { get; set; }

        public int ClubVersion { get; set; }

        /// <summary>
        /// Question and Answer are required but carry no length limit here, unlike Location and
        /// Key, which are capped at 250 characters.
        /// </summary>
        [Required]
        public string Question { get; set; } = null!;

        [Required]
        public string Answer { get; set; } = null!;

        [Required]
        [StringLength(250)]
        public string Location { get; set; } = null!;

        [Required]
        [StringLength(250)]
        public string Key { get; set; } = null!;

        public int Version { get; set; }
    }
}
