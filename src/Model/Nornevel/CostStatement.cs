/*
 * Maps CNT.CostStatement, a numbered, dated statement under a contract and fiscal year, whose
 * lines are CostStatementItem rows. It also holds a voucher type and reference, an optional
 * workshop, an Established flag and audit fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.CostStatement")]
    public class CostStatement
    {
        /// <summary>
        /// The item set starts empty, so lines can be added to a new statement directly.
        /// </summary>
        public CostStatement()
        {
            CostStatementItem = new HashSet<CostStatementItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CostStatementID { get; set; }

        public int ContractRef { get; set; }

        /// <summary>
        /// Nullable here, while ContractWorkshopItem requires a workshop value.
        /// </summary>
        public int? WorkshopRef { get; set; }

        public int Number { get; set; }

        public DateTime Date { get; set; }

        public int Type { get; set; }

        public int VoucherType { get; set; }

        /// <summary>
        /// VoucherType is required but VoucherRef is nullable, so a statement can have a voucher
        /// type with no voucher attached.
        /// </summary>
        public int? VoucherRef { get; set; }

        public int? FundResponderDLRef { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int FiscalYearRef { get; set; }

        public bool Established { get; set; }

        public virtual DL DL { get; set; }

        public virtual Contract Contract { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<CostStatementItem> CostStatementItem { get; set; }
    }
}
