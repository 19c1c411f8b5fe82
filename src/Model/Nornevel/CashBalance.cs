/*
 * Entity for table RPA.CashBalance that holds one decimal Balance for a cash record in a fiscal
 * year. The link to each is a required int reference plus a virtual navigation.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.CashBalance")]
    public class CashBalance
    {
        /// <summary>
        /// The database does not generate this key, so the caller must assign it before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CashBalanceId { get; set; }

        public decimal Balance { get; set; }

        public int FiscalYearRef { get; set; }

        public int CashRef { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual Cash Cash { get; set; }
    }
}
