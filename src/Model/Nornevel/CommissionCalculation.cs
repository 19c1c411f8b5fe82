/*
 * Entity for table SLS.CommissionCalculation recording one run of a Commission for a broker party
 * over FromDate to ToDate in a fiscal year. It has an optional accounting voucher and optional
 * DLRef and SLRef. Its results sit in three child collections: the invoice lines drawn on,
 * per-item amounts and XML content.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionCalculation")]
    public class CommissionCalculation
    {
        public CommissionCalculation()
        {
            // The collections start empty so results can be attached to a new calculation in any
            // order.
            CommissionCalculationInvoice = new HashSet<CommissionCalculationInvoice>();
            CommissionCalculationItem = new HashSet<CommissionCalculationItem>();
            CommissionCalculationXMLResult = new HashSet<CommissionCalculationXMLResult>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionCalculationID { get; set; }

        public int CommissionRef { get; set; }

        /// <summary>
        /// Required, unlike the nullable DLRef and SLRef.
        /// </summary>
        public int BrokerPartyRef { get; set; }

        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        /// <summary>
        /// Nullable, so a calculation can exist before any voucher is linked.
        /// </summary>
        public int? AccountingVoucherRef { get; set; }

        public int FiscalYearRef { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int? DLRef { get; set; }

        public int? SLRef { get; set; }

        public virtual Voucher Voucher { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual Party Party { get; set; }

        public virtual Commission Commission { get; set; }

        public virtual ICollection<CommissionCalculationInvoice> CommissionCalculationInvoice { get; set; }

        public virtual ICollection<CommissionCalculationItem> CommissionCalculationItem { get; set; }

        public virtual ICollection<CommissionCalculationXMLResult> CommissionCalculationXMLResult { get; set; }
    }
}
