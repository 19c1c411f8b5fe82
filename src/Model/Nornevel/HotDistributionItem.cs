/*
 * Holds one item line of a hot distribution: the item, an optional tracing, and input and transfer
 * quantities, each with an optional secondary quantity, plus two values the database computes.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("DST.HotDistributionItem")]
    public class HotDistributionItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int HotDistributionItemId { get; set; }
        public int HotDistributionRef { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public decimal InputQuantity { get; set; }
        public Nullable<decimal> InputSecondaryQuantity { get; set; }
        public decimal TransferQuantity { get; set; }
        public Nullable<decimal> TransferSecondaryQuantity { get; set; }
        /// <summary>
        /// Computed tells EF that the database supplies this value. It is left out of inserts and
        /// updates and read back after saving, so a value set in code is never written.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> Quantity { get; set; }
        /// <summary>
        /// Like Quantity, this is database-computed. Reading it before a save or reload gives
        /// whatever was last loaded, not a result of the current input and transfer values.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> SecondaryQuantity { get; set; }

        public virtual HotDistribution HotDistribution { get; set; }
        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
    }
}
