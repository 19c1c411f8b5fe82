/*
 * Entity Framework entity for table RPA.PosBalance, holding one decimal balance per Pos and
 * FiscalYear.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PosBalance")]
    public partial class PosBalance
    {
        /// <summary>
        /// The caller supplies this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PosBalanceId { get; set; }
        public decimal Balance { get; set; }
        public int FiscalYearRef { get; set; }
        public int PosRef { get; set; }
    
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual Pos Pos { get; set; }
    }
}
