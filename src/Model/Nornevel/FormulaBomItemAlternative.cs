/*
 * Names one alternative Item for a FormulaBomItem in the table named
 * "WKO.FormulaBomItemAlternative". Its AlternativeRatio is stored as a double rather than a
 * decimal.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("WKO.FormulaBomItemAlternative")]
    public class FormulaBomItemAlternative
    {
        /// <summary>
        /// The id is assigned by the caller, not by the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FormulaBomItemAlternativeID { get; set; }

        public int FormulaBomItemRef { get; set; }

        public int ItemRef { get; set; }

        public double AlternativeRatio { get; set; }

        public virtual Item Item { get; set; } = null!;

        public virtual FormulaBomItem FormulaBomItem { get; set; } = null!;
    }
}
