/*
 * Maps AST.CostPartTransaction, which records a cost part's cost and depreciation values under an
 * asset transaction. Most of its fields mirror CostPart, alongside results such as
 * DepreciationValue, Duration and RemainingRoundingDepreciation.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.CostPartTransaction")]
    public class CostPartTransaction
    {
        /// <summary>
        /// All three sets start empty. DepreciationItem and DepreciationItem1 share an element
        /// type, so each is the inverse side of a different reference from DepreciationItem to this
        /// entity.
        /// </summary>
        public CostPartTransaction()
        {
            ChangeDepreciationMethodItem = new HashSet<ChangeDepreciationMethodItem>();
            DepreciationItem = new HashSet<DepreciationItem>();
            DepreciationItem1 = new HashSet<DepreciationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CostPartTransactionID { get; set; }

        public int AssetTransactionRef { get; set; }

        public int CostPartRef { get; set; }

        public decimal TotalCost { get; set; }

        public int DepreciationMethodType { get; set; }

        public decimal UsefulLife { get; set; }

        public decimal MaxDepreciableBookValue { get; set; }

        public decimal DepreciationRate { get; set; }

        public DateTime EffectiveDate { get; set; }

        public decimal AccumulatedDepreciation { get; set; }

        public decimal DepreciationValue { get; set; }

        /// <summary>
        /// CreationDate and CalculationDate are nullable, so a transaction can exist before either
        /// is set.
        /// </summary>
        public DateTime? CreationDate { get; set; }

        public int Duration { get; set; }

        public DateTime? CalculationDate { get; set; }

        public int DepreciationState { get; set; }

        public decimal SalvageValue { get; set; }

        public decimal? AcquisingElapsedLife { get; set; }

        public decimal? AssetElapsedLife { get; set; }

        /// <summary>
        /// Stored as its own decimal; nothing in this class computes or applies it.
        /// </summary>
        public decimal RemainingRoundingDepreciation { get; set; }

        public virtual AssetTransaction AssetTransaction { get; set; }

        public virtual ICollection<ChangeDepreciationMethodItem> ChangeDepreciationMethodItem { get; set; }

        public virtual CostPart CostPart { get; set; }

        public virtual ICollection<DepreciationItem> DepreciationItem { get; set; }

        public virtual ICollection<DepreciationItem> DepreciationItem1 { get; set; }
    }
}
