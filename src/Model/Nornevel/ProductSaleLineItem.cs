/*
 * Link row in DST.ProductSaleLineItem joining one sale line to one item; ProductSaleLineRef and
 * ItemRef hold the IDs behind the two navigations, and the row's own ID is assigned by the caller.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ProductSaleLineItem")]
    public class ProductSaleLineItem
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ProductSaleLineItemId { get; set; }

        public int ProductSaleLineRef { get; set; }

        public int ItemRef { get; set; }

        public virtual ProductSaleLine ProductSaleLine { get; set; }

        public virtual Item Item { get; set; }
    }
}
