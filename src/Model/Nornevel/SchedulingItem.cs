/*
 * Maps one SCD.SchedulingItem row, a single date-time within a Scheduling, and collects the
 * SentScheduledTemplateSchedulingDate rows that point at it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SCD.SchedulingItem")]
    public class SchedulingItem
    {
        public SchedulingItem()
        {
            this.SentScheduledTemplateSchedulingDate = new HashSet<SentScheduledTemplateSchedulingDate>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SchedulingItemId { get; set; }
        public int SchedulingRef { get; set; }
        /// <summary>
        /// The property is named after its type, and its column holds both the date and the time.
        /// </summary>
        public DateTime DateTime { get; set; }

        public virtual ICollection<SentScheduledTemplateSchedulingDate> SentScheduledTemplateSchedulingDate { get; set; }
        public virtual Scheduling Scheduling { get; set; }
    }
}
