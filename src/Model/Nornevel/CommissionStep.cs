/*
 * Maps a row of table SLS.CommissionStep: a FromValue to ToValue band with the Amount for that
 * band, plus an int CommissionRef and a Commission navigation to the parent.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionStep")]
    public class CommissionStep
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionStepId { get; set; }

        public int CommissionRef { get; set; }

        public decimal FromValue { get; set; }

        public decimal ToValue { get; set; }

        public decimal Amount { get; set; }

        public virtual Commission Commission { get; set; }
    }
}
