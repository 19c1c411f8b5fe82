/*
 * Stores a phone number of up to 20 characters for a user, with a numeric Type and an IsMain flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.[User]Phone")]
    public class UserPhone
    {
        /// <summary>
        /// The key is assigned by the caller, not the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserPhoneId { get; set; }
        public int UserRef { get; set; }
        public int Type { get; set; }

        [Required]
        [StringLength(20)]
        public string Phone { get; set; }
        public bool IsMain { get; set; }
    
        public virtual User User { get; set; }
    }
}
