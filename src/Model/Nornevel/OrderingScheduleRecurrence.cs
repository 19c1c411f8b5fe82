/*
 * Entity Framework entity describing a date range and repeat settings shared by any number of
 * ordering schedules through the OrderingSchedule collection, which the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.OrderingScheduleRecurrence")]
    public class OrderingScheduleRecurrence
    {
        public OrderingScheduleRecurrence()
        {
            this.OrderingSchedule = new HashSet<OrderingSchedule>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int OrderingScheduleRecurrenceId { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// The interval and weekday fields are nullable, and nothing in this class ties them to
        /// Type, so any of them may be left null.
        /// </summary>
        public int? DayInterval { get; set; }

        public int? WeekInterval { get; set; }

        public int? Weekdays { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual ICollection<OrderingSchedule> OrderingSchedule { get; set; }
    }
}
