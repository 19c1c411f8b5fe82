/*
 * Maps PAY.MonthlyDataPersonnel, the level between a MonthlyData header and its
 * MonthlyDataPersonnelElement values, for one Personnel row.
 */
namespace LorviVan.Model.Nornevel
{
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PAY.MonthlyDataPersonnel")]
    public partial class MonthlyDataPersonnel
    {
        public MonthlyDataPersonnel()
        {
            this.MonthlyDataPersonnelElement = new HashSet<MonthlyDataPersonnelElement>();
        }
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MonthlyDataPersonnelId { get; set; }
        /// <summary>
        /// Both references are non-nullable ints, so each row needs a header key and a personnel
        /// key.
        /// </summary>
        public int MonthlyDataRef { get; set; }
        public int PersonnelRef { get; set; }
    
        public virtual MonthlyData MonthlyData { get; set; }
        public virtual Personnel Personnel { get; set; }
        public virtual ICollection<MonthlyDataPersonnelElement> MonthlyDataPersonnelElement { get; set; }
    }
}
