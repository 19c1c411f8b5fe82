/*
 * Maps one CNT.SettlementDebtItem line of a Settlement, numbered by RowNumber and tied to a cost
 * statement item. It records a Remain value and an Amount, with bilingual descriptions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.SettlementDebtItem")]
    public class SettlementDebtItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SettlementDebtItemID { get; set; }
        public int RowNumber { get; set; }
        public int CostStatementItemRef { get; set; }
        public int SettlementRef { get; set; }
        /// <summary>
        /// Remain and Amount are separate stored columns, and this class does not derive one from
        /// the other.
        /// </summary>
        public decimal Remain { get; set; }
        public decimal Amount { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual CostStatementItem CostStatementItem { get; set; }
        public virtual Settlement Settlement { get; set; }
    }
}
