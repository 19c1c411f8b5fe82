/*
 * Describes one item line of a product formula in the table named "WKO.FormulaBomItem". It carries
 * ItemRef and ProductFormulaRef next to the Item and ProductFormula navigations, a quantity and an
 * optional secondary quantity. It also collects the alternative items and the product-order BOM
 * items that refer to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("WKO.FormulaBomItem")]
    public class FormulaBomItem
    {
        /// <summary>
        /// Both collections start empty, so children can be added to a new line without a null
        /// check.
        /// </summary>
        public FormulaBomItem()
        {
            FormulaBomItemAlternative = new HashSet<FormulaBomItemAlternative>();
            ProductOrderBOMItem = new HashSet<ProductOrderBOMItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FormulaBomItemID { get; set; }

        public int ProductFormulaRef { get; set; }

        public int ItemRef { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// SecondaryQuantity is nullable while Quantity is not, so a line may have no secondary
        /// amount, but it always has a primary one.
        /// </summary>
        public decimal? SecondaryQuantity { get; set; }

        [StringLength(4000)]
        public string? Description { get; set; }

        public virtual Item Item { get; set; } = null!;

        public virtual ProductFormula ProductFormula { get; set; } = null!;

        public virtual ICollection<FormulaBomItemAlternative> FormulaBomItemAlternative { get; set; }

        public virtual ICollection<ProductOrderBOMItem> ProductOrderBOMItem { get; set; }
    }
}
