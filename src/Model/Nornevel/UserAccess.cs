/*
 * Maps one access entry for a user: a logical resource name of up to 500 characters and whether
 * access is granted.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.[User]Access")]
    public class UserAccess
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserAccessID { get; set; }
        public int UserRef { get; set; }
    
        [StringLength(500)]
        public string LogicalResource { get; set; }
        /// <summary>
        /// HasAccess defaults to false on a new instance.
        /// </summary>
        public bool HasAccess { get; set; }
    
        public virtual User User { get; set; }
    }
}
