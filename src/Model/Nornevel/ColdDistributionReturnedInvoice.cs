/*
 * Counterpart of ColdDistributionInvoice for returned invoices: a numbered row of a
 * ColdDistribution pointing to one ReturnedInvoice. It has the same optional reason and debt
 * collection fields.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ColdDistributionReturnedInvoice")]
    public class ColdDistributionReturnedInvoice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ColdDistributionReturnedInvoiceId { get; set; }

        public int ColdDistributionRef { get; set; }

        public int RowNumber { get; set; }

        public int ReturnedInvoiceRef { get; set; }

        public int? UnexecutedActReasonRef { get; set; }

        /// <summary>
        /// Null, not zero, marks an amount that was never recorded; the same holds for the
        /// discount.
        /// </summary>
        public decimal? DebtCollectionListAmount { get; set; }

        public decimal? DebtCollectionListDiscount { get; set; }

        public int? DebtCollectionListUnexecutedActReasonRef { get; set; }

        public virtual ColdDistribution ColdDistribution { get; set; }

        public virtual ReturnedInvoice ReturnedInvoice { get; set; }

        public virtual UnexecutedActReason UnexecutedActReason { get; set; }
    }
}
