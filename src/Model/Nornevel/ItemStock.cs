/*
 * Maps an INV.ItemStock row pairing one item with one stock, with an application-assigned key and
 * a version number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ItemStock")]
    public class ItemStock
    {   
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemStockID { get; set; }
        public int ItemRef { get; set; }
        public int StockRef { get; set; }
        public int Version { get; set; }
    
        public virtual Item Item { get; set; }
        public virtual Stock Stock { get; set; }
    }
}
