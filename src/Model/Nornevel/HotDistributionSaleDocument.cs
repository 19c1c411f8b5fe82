/*
 * Records which sale documents belong to a hot distribution, one row of
 * DST.HotDistributionSaleDocument each. InvoiceRef and ReturnedInvoiceRef are both nullable, so a
 * row may carry either, both or neither.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("DST.HotDistributionSaleDocument")]
    public class HotDistributionSaleDocument
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int HotDistributionSaleDocumentId { get; set; }
        public int HotDistributionRef { get; set; }
        public Nullable<int> InvoiceRef { get; set; }
        public Nullable<int> ReturnedInvoiceRef { get; set; }
        /// <summary>
        /// A plain bool, so a new row is false unless the caller sets it; it marks whether the
        /// linked document was created by the hot distribution.
        /// </summary>
        public bool IsDocCreatedByHotDistribution { get; set; }

        public virtual HotDistribution HotDistribution { get; set; }
        public virtual Invoice Invoice { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    }
}
