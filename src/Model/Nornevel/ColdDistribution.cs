/*
 * Entity for table DST.ColdDistribution describing a dated, numbered dispatch with an optional
 * distributor, truck and driver, a state and a fiscal year. It owns its invoices, returned
 * invoices and customer receipt info. Each row also carries an IsModifiedByDevice flag and audit
 * fields.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ColdDistribution")]
    public class ColdDistribution
    {
        public ColdDistribution()
        {
            // All three collections start empty so children can be attached to a new dispatch
            // before it is saved.
            ColdDistributionInvoice = new HashSet<ColdDistributionInvoice>();
            ColdDistributionReturnedInvoice = new HashSet<ColdDistributionReturnedInvoice>();
            CustomerReceiptInfo = new HashSet<CustomerReceiptInfo>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ColdDistributionId { get; set; }

        public DateTime Date { get; set; }

        public int Number { get; set; }

        public int? DistributorPartyRef { get; set; }

        public int? TruckRef { get; set; }

        public int? DriverPartyRef { get; set; }

        public int State { get; set; }

        public int FiscalYearRef { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public bool IsModifiedByDevice { get; set; }

        /// <summary>
        /// The class does not say which of Party and Party1 stands for the distributor and which
        /// for the driver.
        /// </summary>
        public virtual Party Party { get; set; }

        public virtual Party Party1 { get; set; }

        public virtual Truck Truck { get; set; }

        public virtual ICollection<ColdDistributionInvoice> ColdDistributionInvoice { get; set; }

        public virtual ICollection<ColdDistributionReturnedInvoice> ColdDistributionReturnedInvoice { get; set; }

        public virtual ICollection<CustomerReceiptInfo> CustomerReceiptInfo { get; set; }
    }
}
