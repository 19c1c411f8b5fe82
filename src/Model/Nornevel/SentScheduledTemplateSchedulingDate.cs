/*
 * Maps an MSG.SentScheduledTemplateSchedulingDate row that pairs one TemplateScheduling with one
 * SchedulingItem and holds no other data of its own.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.SentScheduledTemplateSchedulingDate")]
    public class SentScheduledTemplateSchedulingDate
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SentScheduledTemplateSchedulingDateID { get; set; }
        public int TemplateSchedulingRef { get; set; }
        public int SchedulingItemRef { get; set; }

        public virtual SchedulingItem SchedulingItem { get; set; }
        public virtual TemplateScheduling TemplateScheduling { get; set; }
    }
}
