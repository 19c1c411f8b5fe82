/*
 * Maps an SCD.Scheduling row: a titled schedule with an active flag, spanning StartDate to
 * EndDate. Its SchedulingItem rows hold the individual date-times, and TemplateScheduling rows
 * link it to templates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SCD.Scheduling")]
    public class Scheduling
    {
        /// <summary>
        /// Both collections start as empty sets, so a new schedule can collect items and template
        /// links before it is saved.
        /// </summary>
        public Scheduling()
        {
            this.TemplateScheduling = new HashSet<TemplateScheduling>();
            this.SchedulingItem = new HashSet<SchedulingItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SchedulingId { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        public bool IsActive { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }

        public virtual ICollection<TemplateScheduling> TemplateScheduling { get; set; }
        public virtual ICollection<SchedulingItem> SchedulingItem { get; set; }
    }
}
