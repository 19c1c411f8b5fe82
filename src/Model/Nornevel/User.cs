/*
 * Maps the FMK User table: an account with names in two languages, a required user name, optional
 * password text, a status and an IsDeleted flag. It owns its access entries, configuration
 * entries, phones and device party links.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// The brackets quote User in SQL because it is a reserved word in SQL Server.
    /// </summary>
    [Table("FMK.[User]")]
    public class User
    {
        /// <summary>
        /// All four child collections start empty, so a new user can be given access rows, settings
        /// and phones before saving.
        /// </summary>
        public User()
        {
            this.DeviceUserParty = new HashSet<DeviceUserParty>();
            this.UserConfiguration = new HashSet<UserConfiguration>();
            this.UserAccess = new HashSet<UserAccess>();
            this.UserPhone = new HashSet<UserPhone>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserID { get; set; }

        [Required]
        [StringLength(200)]
        public string Name { get; set; }

        [Required]
        [StringLength(200)]
        public string Name_En { get; set; }

        [Required]
        [StringLength(200)]
        public string UserName { get; set; }

        [StringLength(100)]
        public string Password { get; set; }
        /// <summary>
        /// Status is a nullable bool, so it holds one of three states: true, false or unset.
        /// </summary>
        public Nullable<bool> Status { get; set; }
        public bool IsDeleted { get; set; }
        public bool CanChangeAdminConfiguration { get; set; }
        public int Creator { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime CreationDate { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    
        public virtual ICollection<DeviceUserParty> DeviceUserParty { get; set; }
        public virtual ICollection<UserConfiguration> UserConfiguration { get; set; }
        public virtual ICollection<UserAccess> UserAccess { get; set; }
        public virtual ICollection<UserPhone> UserPhone { get; set; }
    }
}
