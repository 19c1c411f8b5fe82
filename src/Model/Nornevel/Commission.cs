/*
 * Entity for table SLS.Commission defining a titled commission scheme valid from FromDate to
 * ToDate. Several int codes choose how it is computed: calculation base, settlement state, sale
 * volume base, calculation type, type and item filter type. Its collections list the areas,
 * brokers, items and steps it applies to, along with the calculations run from it.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.Commission")]
    public class Commission
    {
        public Commission()
        {
            // All five collections start empty so a new scheme can be filled in before saving.
            CommissionArea = new HashSet<CommissionArea>();
            CommissionBroker = new HashSet<CommissionBroker>();
            CommissionCalculation = new HashSet<CommissionCalculation>();
            CommissionItem = new HashSet<CommissionItem>();
            CommissionStep = new HashSet<CommissionStep>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionId { get; set; }

        public int Number { get; set; }

        [Required]
        [StringLength(250)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }

        /// <summary>
        /// Nothing here checks that FromDate falls on or before ToDate.
        /// </summary>
        public DateTime FromDate { get; set; }

        public DateTime ToDate { get; set; }

        /// <summary>
        /// These codes are plain ints, and this class places no limit on their values.
        /// </summary>
        public int CalculationBase { get; set; }

        public int InvoiceSettlementState { get; set; }

        public int SaleVolumeCalculationBase { get; set; }

        public int CalculationType { get; set; }

        public int Type { get; set; }

        public int ItemFilterType { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int? SaleTypeRef { get; set; }

        public virtual ICollection<CommissionArea> CommissionArea { get; set; }

        public virtual ICollection<CommissionBroker> CommissionBroker { get; set; }

        public virtual ICollection<CommissionCalculation> CommissionCalculation { get; set; }

        public virtual ICollection<CommissionItem> CommissionItem { get; set; }

        public virtual ICollection<CommissionStep> CommissionStep { get; set; }
    }
}
