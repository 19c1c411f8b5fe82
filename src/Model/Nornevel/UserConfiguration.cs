/*
 * Holds one key/value setting for a user, with a required key of up to 50 characters and a version
 * number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("FMK.[User]Configuration")]
    public class UserConfiguration
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserConfigurationID { get; set; }

        [Required]
        [StringLength(50)]
        public string Key { get; set; }
        public int UserRef { get; set; }
        /// <summary>
        /// Value has no length attribute, so the model leaves it unbounded, and it may be null.
        /// </summary>
        public string Value { get; set; }
        public int Version { get; set; }
    
        public virtual User User { get; set; }
    }
}
