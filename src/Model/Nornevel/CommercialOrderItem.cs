/*
 * Line of a CommercialOrder tied to one PurchaseOrderItem. It has its own optional registration
 * fee, a row number and a collection of PurchaseCostItem rows.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.CommercialOrderItem")]
    public class CommercialOrderItem
    {
        public CommercialOrderItem()
        {
            PurchaseCostItem = new HashSet<PurchaseCostItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommercialOrderItemID { get; set; }

        public int CommercialOrderRef { get; set; }

        public int PurchaseOrderItemRef { get; set; }

        /// <summary>
        /// Nullable, so a line may leave its fee unset independently of the order-level
        /// RegisterFee.
        /// </summary>
        public decimal? RegisterFee { get; set; }

        public int RowNumber { get; set; }

        public virtual CommercialOrder CommercialOrder { get; set; }

        public virtual PurchaseOrderItem PurchaseOrderItem { get; set; }

        public virtual ICollection<PurchaseCostItem> PurchaseCostItem { get; set; }
    }
}
