/*
 * Maps a PAY.MonthlyData row, a dated header with audit fields whose MonthlyDataPersonnel rows
 * hold per-personnel entries.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PAY.MonthlyData")]
    public partial class MonthlyData
    {
        public MonthlyData()
        {
            // Starts empty so personnel rows can be attached to a new header before saving.
            this.MonthlyDataPersonnel = new HashSet<MonthlyDataPersonnel>();
        }
        /// <summary>
        /// The application assigns this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MonthlyDataId { get; set; }
        public System.DateTime Date { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual ICollection<MonthlyDataPersonnel> MonthlyDataPersonnel { get; set; }
    }
}
