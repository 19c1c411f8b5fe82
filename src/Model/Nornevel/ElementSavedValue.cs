/*
 * Maps a row of the GNR.ElementSavedValue table. Each row stores a required key of up to 250
 * characters and a required values string of up to 4000 characters against one calculation
 * formula.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.ElementSavedValue")]
    public class ElementSavedValue
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ElementSavedValueID { get; set; }

        public int CalculationFormulaRef { get; set; }

        [Required]
        [StringLength(250)]
        public string Key { get; set; }

        [Required]
        [StringLength(4000)]
        public string Values { get; set; }

        public virtual CalculationFormula CalculationFormula { get; set; }
    }
}
