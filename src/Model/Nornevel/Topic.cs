/*
 * Entity for the ACC.Topic table: a typed, categorised topic with a Topic_En text, a priority and
 * a system flag, linked to accounts through the AccountTopic set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("ACC.Topic")]
    public class Topic
    {
        public Topic()
        {
            this.AccountTopic = new HashSet<AccountTopic>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TopicId { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// C# forbids a member named like its enclosing class, so the property is Topic1 and the
        /// Column attribute maps it back to the Topic column.
        /// </summary>
        [Required]
        [StringLength(100)]
        [Column("Topic")]
        public string Topic1 { get; set; }
        [Required]
        [StringLength(100)]
        public string Topic_En { get; set; }
        public int Category { get; set; }
        public int Priority { get; set; }
        public bool IsSystemTopic { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }

        public virtual ICollection<AccountTopic> AccountTopic { get; set; }
    }
}
