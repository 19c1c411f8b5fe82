/*
 * Maps DST.UnexecutedActReason, a reason record with titles in two languages that order failure
 * items, debt collection invoices, and hot and cold distribution records point to. Boolean
 * CanUseIn flags mark the areas each reason belongs to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("DST.UnexecutedActReason")]
    public class UnexecutedActReason
    {
        /// <summary>
        /// Five dependent collections are created empty, so a new reason can collect children
        /// immediately.
        /// </summary>
        public UnexecutedActReason()
        {
            this.ColdDistributionInvoice = new HashSet<ColdDistributionInvoice>();
            this.ColdDistributionReturnedInvoice = new HashSet<ColdDistributionReturnedInvoice>();
            this.DebtCollectionListInvoice = new HashSet<DebtCollectionListInvoice>();
            this.HotDistributionUnexecutedAct = new HashSet<HotDistributionUnexecutedAct>();
            this.OrderingFailureItem = new HashSet<OrderingFailureItem>();
        }
    
        /// <summary>
        /// The key is spelled UnexecutedActReasonId, and the caller assigns it because the database
        /// does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UnexecutedActReasonId { get; set; }

        [Required]
        [StringLength(250)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        public bool IsActive { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        /// <summary>
        /// The CanUseIn flags and CheckLocation are plain bools that default to false, so a reason
        /// built in code without setting them is saved with every flag off.
        /// </summary>
        public bool CanUseInOrder { get; set; }
        public bool CanUseInDebtCollectionList { get; set; }
        public bool CanUseInHotDistribution { get; set; }
        public bool CanUseInColdDistribution { get; set; }
        public bool CheckLocation { get; set; }
    
        public virtual ICollection<ColdDistributionInvoice> ColdDistributionInvoice { get; set; }
        public virtual ICollection<ColdDistributionReturnedInvoice> ColdDistributionReturnedInvoice { get; set; }
        public virtual ICollection<DebtCollectionListInvoice> DebtCollectionListInvoice { get; set; }
        public virtual ICollection<HotDistributionUnexecutedAct> HotDistributionUnexecutedAct { get; set; }
        public virtual ICollection<OrderingFailureItem> OrderingFailureItem { get; set; }
    }
}
