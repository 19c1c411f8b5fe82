/*
 * Entity Framework entity for table INV.ProducedItemPrice, storing a price for an Item in a Stock
 * within a FiscalYear.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ProducedItemPrice")]
    public partial class ProducedItemPrice
    {
        /// <summary>
        /// The database does not generate this key, so the caller must set it before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ProducedItemPriceID { get; set; }
        public int StockRef { get; set; }
        public int ItemRef { get; set; }
        /// <summary>
        /// Price is a nullable decimal, so a row can exist without a price.
        /// </summary>
        public Nullable<decimal> Price { get; set; }
        public int FiscalYearRef { get; set; }
        public int Version { get; set; }
    
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual Item Item { get; set; }
        public virtual Stock Stock { get; set; }
    }
}
