/*
 * Entity for the MSG.Template table, the root of a message template: a title and body with flags,
 * plus child sets of messages, contacts, events, filters and schedules. The contact, event, filter
 * and scheduling rows each point back through their TemplateRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.Template")]
    public class Template
    {
        /// <summary>
        /// All five collections start empty, so a new template can have children added before it is
        /// saved without null checks.
        /// </summary>
        public Template()
        {
            this.Message = new HashSet<Message>();
            this.TemplateContact = new HashSet<TemplateContact>();
            this.TemplateEvent = new HashSet<TemplateEvent>();
            this.TemplateFilter = new HashSet<TemplateFilter>();
            this.TemplateScheduling = new HashSet<TemplateScheduling>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TemplateID { get; set; }
        /// <summary>
        /// Not generated here; the caller supplies it along with TemplateID.
        /// </summary>
        public System.Guid TemplateGUID { get; set; }
        public bool IsSystemTemplate { get; set; }
        public int TemplateVersion { get; set; }
        [Required]
        [StringLength(255)]
        public string Title { get; set; }
        /// <summary>
        /// Required and capped at 3000 characters, far longer than the 255-character Title above.
        /// </summary>
        [Required]
        [StringLength(3000)]
        public string Body { get; set; }
        public bool ShowOutgoingMessage { get; set; }
        [StringLength(200)]
        public string MessageParameterInfoFullName { get; set; }
        /// <summary>
        /// Nullable, unlike the int Operator held on each TemplateFilter row.
        /// </summary>
        public Nullable<int> FilterMedianOperator { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }

        public virtual ICollection<Message> Message { get; set; }
        public virtual ICollection<TemplateContact> TemplateContact { get; set; }
        public virtual ICollection<TemplateEvent> TemplateEvent { get; set; }
        public virtual ICollection<TemplateFilter> TemplateFilter { get; set; }
        public virtual ICollection<TemplateScheduling> TemplateScheduling { get; set; }
    }
}
