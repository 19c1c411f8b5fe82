/*
 * Entity for AST.DepreciationItem, the result of a Depreciation for one cost part. It refers to
 * two cost-part transactions and stores the computed value, duration, accumulated amount, state,
 * elapsed life and a rounding remainder.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.DepreciationItem")]
public class DepreciationItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DepreciationItemID { get; set; }

    public int DepreciationRef { get; set; }

    public int CostPartRef { get; set; }

    public int CostPartTransactionRef { get; set; }

    public int LastCostPartTransactionRef { get; set; }

    /// <summary>
    /// Nullable, so an item can exist with no calculation date.
    /// </summary>
    public DateTime? CalculationDate { get; set; }

    public decimal DepreciationValue { get; set; }

    public int Duration { get; set; }

    public decimal AccumulatedDepreciation { get; set; }

    public int DepreciationState { get; set; }

    public decimal? AssetElapsedLife { get; set; }

    public decimal RemainingRoundingDepreciation { get; set; }

    /// <summary>
    /// The p-prefixed values are non-nullable decimals stored with each result; they are 0 unless
    /// set.
    /// </summary>
    public decimal pDepreciationRate { get; set; }

    public decimal pUsefulLife { get; set; }

    public decimal pRemainingBookValue { get; set; }

    public virtual CostPart? CostPart { get; set; }

    public virtual CostPartTransaction? CostPartTransaction { get; set; }

    public virtual CostPartTransaction? CostPartTransaction1 { get; set; }

    public virtual Depreciation Depreciation { get; set; }
}
