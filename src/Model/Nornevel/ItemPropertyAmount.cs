/*
 * Maps an INV.ItemPropertyAmount row holding up to ten free-text property values for one item in
 * the fixed columns PropertyAmount1 to PropertyAmount10, under an application-assigned key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ItemPropertyAmount")]
    public class ItemPropertyAmount
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemPropertyAmountID { get; set; }

        public int ItemRef { get; set; }
        /// <summary>
        /// Each slot is optional and capped at 120 characters by StringLength; none is Required, so
        /// any of the ten may be null or empty.
        /// </summary>
        [StringLength(120)]
        public string PropertyAmount1 { get; set; }
        [StringLength(120)]
        public string PropertyAmount2 { get; set; }
        [StringLength(120)]
        public string PropertyAmount3 { get; set; }
        [StringLength(120)]
        public string PropertyAmount4 { get; set; }
        [StringLength(120)]
        public string PropertyAmount5 { get; set; }
        [StringLength(120)]
        public string PropertyAmount6 { get; set; }
        [StringLength(120)]
        public string PropertyAmount7 { get; set; }
        [StringLength(120)]
        public string PropertyAmount8 { get; set; }
        [StringLength(120)]
        public string PropertyAmount9 { get; set; }
        [StringLength(120)]
        public string PropertyAmount10 { get; set; }
    

        public virtual Item Item { get; set; }
    }
}
