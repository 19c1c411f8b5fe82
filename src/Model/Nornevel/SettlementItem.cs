/*
 * Maps one CNT.SettlementItem line of a Settlement, numbered by RowNumber and tied to a Status
 * through StatusRef, with Remain and Amount values and bilingual descriptions. It mirrors
 * SettlementDebtItem but links a status instead of a cost statement item.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.SettlementItem")]
    public class SettlementItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SettlementItemID { get; set; }
        public int RowNumber { get; set; }
        public int StatusRef { get; set; }
        public int SettlementRef { get; set; }
        public decimal Remain { get; set; }
        public decimal Amount { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Settlement Settlement { get; set; }
        public virtual Status Status { get; set; }
    }
}
