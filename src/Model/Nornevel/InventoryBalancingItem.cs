/*
 * Holds one counted line of an inventory balancing: the item, an optional tracing and tag number,
 * and a quantity with an optional secondary quantity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("INV.InventoryBalancingItem")]
    public class InventoryBalancingItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InventoryBalancingItemId { get; set; }
        public int InventoryBalancingRef { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public Nullable<int> TagNumber { get; set; }
        /// <summary>
        /// Quantity is nullable, so a line can exist with no count entered; null is not the same as
        /// a count of zero.
        /// </summary>
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> SecondaryQuantity { get; set; }

        public virtual InventoryBalancing InventoryBalancing { get; set; }
        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
    }
}
