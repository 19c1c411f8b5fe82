/*
 * Entity Framework entity linking a schedule, by its long ScheduleId, to an order or an ordering
 * failure item.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.OrderingScheduleRelatedActivities")]
    public class OrderingScheduleRelatedActivities
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int OrderingScheduleRelatedActivitiesId { get; set; }

        public long ScheduleId { get; set; }

        /// <summary>
        /// Both references are nullable, and nothing here requires either one to be set.
        /// </summary>
        public int? OrderRef { get; set; }

        public int? OrderingFailureItemRef { get; set; }

        public int Version { get; set; }

        public virtual Order Order { get; set; }

        public virtual OrderingFailureItem OrderingFailureItem { get; set; }
    }
}
