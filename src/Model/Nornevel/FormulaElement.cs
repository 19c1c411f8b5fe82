/*
 * Pairs one CalculationFormula with one CalculationElement in the table named
 * "GNR.FormulaElement". It holds their integer refs and navigations, and no other data.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// فرمول عنصر
    /// </summary>
    [Table("GNR.FormulaElement")]
    public class FormulaElement
    {
        /// <summary>
        /// FormulaElementID must be supplied before insert, because the database does not generate
        /// it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FormulaElementID { get; set; }

        public int CalculationFormulaRef { get; set; }

        public int CalculationElementRef { get; set; }

        public virtual CalculationElement CalculationElement { get; set; } = null!;

        public virtual CalculationFormula CalculationFormula { get; set; } = null!;
    }
}
