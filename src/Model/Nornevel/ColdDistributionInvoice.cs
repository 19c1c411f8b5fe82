/*
 * Row of a ColdDistribution that links one invoice by RowNumber. It has an optional unexecuted-act
 * reason and an optional debt collection list amount, discount and reason.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ColdDistributionInvoice")]
    public class ColdDistributionInvoice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ColdDistributionInvoiceId { get; set; }

        public int ColdDistributionRef { get; set; }

        public int RowNumber { get; set; }

        public int InvoiceRef { get; set; }

        public int? UnexecutedActReasonRef { get; set; }

        /// <summary>
        /// All three debt collection values are nullable, so a row with no collection data stores
        /// nulls rather than zero.
        /// </summary>
        public decimal? DebtCollectionListAmount { get; set; }

        public decimal? DebtCollectionListDiscount { get; set; }

        public int? DebtCollectionListUnexecutedActReasonRef { get; set; }

        public virtual ColdDistribution ColdDistribution { get; set; }

        public virtual Invoice Invoice { get; set; }

        public virtual UnexecutedActReason UnexecutedActReason { get; set; }
    }
}
