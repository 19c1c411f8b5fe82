/*
 * Maps GNR.CommunicationConfiguration, a key/value setting scoped by the int System column. Key is
 * required and capped at 50 characters, while Value has no length attribute and may be null.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.CommunicationConfiguration")]
    public class CommunicationConfiguration
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommunicationConfigurationID { get; set; }

        public int System { get; set; }

        [Required]
        [StringLength(50)]
        public string Key { get; set; }

        public string Value { get; set; }

        public int Version { get; set; }
    }
}
