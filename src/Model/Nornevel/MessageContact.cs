/*
 * Maps an MSG.MessageContact row that ties a phone number to one Message. It also holds an
 * optional contact phone reference, an optional contact type and its OutgoingMessage rows.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("MSG.MessageContact")]
    public partial class MessageContact
    {
        public MessageContact()
        {
            this.OutgoingMessage = new HashSet<OutgoingMessage>();
        }
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MessageContactID { get; set; }
        public int MessageRef { get; set; }
        /// <summary>
        /// Phone is required and at most 20 characters. Required rejects null and empty strings
        /// under validation.
        /// </summary>
        [Required]
        [StringLength(20)]
        public string Phone { get; set; }
        public Nullable<int> ContactPhoneRef { get; set; }
        public Nullable<int> ContactType { get; set; }
        public virtual Message Message { get; set; }
        public virtual ICollection<OutgoingMessage> OutgoingMessage { get; set; }
    }
}
