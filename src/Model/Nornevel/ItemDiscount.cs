/*
 * Maps an SLS.ItemDiscount row linking a discount to an item, with an optional tracing reference
 * and an application-assigned key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ItemDiscount")]
    public class ItemDiscount
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemDiscountID { get; set; }
        public int DiscountRef { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
        

        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual Discount Discount { get; set; }
        
    }
}
