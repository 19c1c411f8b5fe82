/*
 * Maps FMK.Configuration, a key/value setting with no System column; Key is required and at most
 * 50 characters, while Value is unbounded and optional.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.Configuration")]
    public class Configuration
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ConfigurationID { get; set; }

        [Required]
        [StringLength(50)]
        public string Key { get; set; }

        public string Value { get; set; }

        public int Version { get; set; }
    }
}
