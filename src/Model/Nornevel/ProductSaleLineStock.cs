/*
 * Link row in DST.ProductSaleLineStock pairing a sale line with a stock via ProductSaleLineRef and
 * StockRef; the key is not database-generated, so each row's ID comes from the code that creates
 * it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ProductSaleLineStock")]
    public class ProductSaleLineStock
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ProductSaleLineStockId { get; set; }

        public int ProductSaleLineRef { get; set; }

        public int StockRef { get; set; }

        public virtual ProductSaleLine ProductSaleLine { get; set; }

        public virtual Stock Stock { get; set; }
    }
}
