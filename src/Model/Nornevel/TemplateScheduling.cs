/*
 * Entity for the MSG.TemplateScheduling link table, joining a Template to a Scheduling row through
 * TemplateRef and SchedulingRef, and owning the SentScheduledTemplateSchedulingDate rows for that
 * pairing.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.TemplateScheduling")]
    public class TemplateScheduling
    {
        /// <summary>
        /// The set starts empty, so a new link has no sent dates until some are added.
        /// </summary>
        public TemplateScheduling()
        {
            this.SentScheduledTemplateSchedulingDate = new HashSet<SentScheduledTemplateSchedulingDate>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TemplateSchedulingID { get; set; }
        public int TemplateRef { get; set; }
        public int SchedulingRef { get; set; }

        public virtual ICollection<SentScheduledTemplateSchedulingDate> SentScheduledTemplateSchedulingDate { get; set; }
        public virtual Template Template { get; set; }
        public virtual Scheduling Scheduling { get; set; }
    }
}
