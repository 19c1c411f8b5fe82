/*
 * Entity for table GNR.ClosingOperation recording a closing step for a fiscal year: a group
 * number, an optional item id and an int state.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.ClosingOperation")]
    public class ClosingOperation
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ClosingOperationId { get; set; }

        public int ClosingGroup { get; set; }

        /// <summary>
        /// Nullable, so a step need not refer to an item.
        /// </summary>
        public int? ItemId { get; set; }

        public int State { get; set; }

        public int FiscalYearRef { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }
    }
}
