/*
 * Maps an SLS.ItemAdditionFactor row assigning an addition factor to an item, with an optional
 * tracing reference; the key is assigned by the application.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ItemAdditionFactor")]
    public class ItemAdditionFactor
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemAdditionFactorID { get; set; }
        public int AdditionFactorRef { get; set; }
        public int ItemRef { get; set; }
        public Nullable<int> TracingRef { get; set; }
    

        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual AdditionFactor AdditionFactor { get; set; }

    }
}
