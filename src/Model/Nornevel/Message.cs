/*
 * Maps an MSG.Message row: a body of up to 3000 characters, a date, a draft flag, an optional
 * template and its MessageContact rows.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("MSG.Message")]
    public partial class Message
    {
        public Message()
        {
            // An empty set lets contacts be added to a new message before it is saved.
            this.MessageContact = new HashSet<MessageContact>();
        }
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MessageID { get; set; }
        /// <summary>
        /// Body has no Required attribute, so it may be null.
        /// </summary>
        [StringLength(3000)]
        public string Body { get; set; }
        public System.DateTime Date { get; set; }
        public bool IsDraft { get; set; }
        /// <summary>
        /// TemplateRef is nullable, so a message can exist without a Template.
        /// </summary>
        public Nullable<int> TemplateRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Template Template { get; set; }
        public virtual ICollection<MessageContact> MessageContact { get; set; }
    }
}
