/*
 * Maps a formula in GNR.CalculationFormula as an integer Code and a required Text of up to 4000
 * characters. It also has non-nullable audit fields and collections of the ElementSavedValue,
 * FormulaElement and Grouping rows that refer to it.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("GNR.CalculationFormula")]
public class CalculationFormula
{
    /// <summary>
    /// The three collections start empty, so related rows can be attached before the formula is
    /// saved.
    /// </summary>
    public CalculationFormula()
    {
        this.ElementSavedValue = new HashSet<ElementSavedValue>();
        this.FormulaElement = new HashSet<FormulaElement>();
        this.Grouping = new HashSet<Grouping>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int CalculationFormulaID { get; set; }

    public int Code { get; set; }

    /// <summary>
    /// Text is only stored here; this class does no parsing or evaluation of it.
    /// </summary>
    [Required]
    [StringLength(4000)]
    public string Text { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public int Version { get; set; }

    public virtual ICollection<ElementSavedValue> ElementSavedValue { get; set; }
    public virtual ICollection<FormulaElement> FormulaElement { get; set; }
    public virtual ICollection<Grouping> Grouping { get; set; }
}
