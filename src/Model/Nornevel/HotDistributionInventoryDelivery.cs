/*
 * Links a hot distribution to an inventory delivery, optionally with a returned invoice, as one
 * row of DST.HotDistributionInventoryDelivery. The row has its own caller-assigned key, so nothing
 * in this class stops the same HotDistributionRef and InventoryDeliveryRef pair being stored
 * twice.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("DST.HotDistributionInventoryDelivery")]
    public class HotDistributionInventoryDelivery
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int HotDistributionInventoryDeliveryId { get; set; }
        public int HotDistributionRef { get; set; }
        public int InventoryDeliveryRef { get; set; }
        /// <summary>
        /// Nullable, so a link can exist with no returned invoice; ReturnedInvoice then stays null.
        /// </summary>
        public Nullable<int> ReturnedInvoiceRef { get; set; }

        public virtual HotDistribution HotDistribution { get; set; }
        public virtual InventoryDelivery InventoryDelivery { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    }
}
