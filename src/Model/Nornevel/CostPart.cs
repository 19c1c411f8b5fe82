/*
 * Maps an AST.CostPart row: one cost component of an asset, with its total cost, depreciation
 * settings and accumulated depreciation, plus the transactions and depreciation items that refer
 * to it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.CostPart")]
    public class CostPart
    {
        /// <summary>
        /// Both child sets start empty, so a new part can be filled before saving.
        /// </summary>
        public CostPart()
        {
            CostPartTransaction = new HashSet<CostPartTransaction>();
            DepreciationItem = new HashSet<DepreciationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CostPartId { get; set; }

        public int AssetRef { get; set; }

        public int CostPartType { get; set; }

        public decimal TotalCost { get; set; }

        /// <summary>
        /// Two separate accumulated depreciation figures are stored here; nothing in this class
        /// keeps them in step or derives one from the other.
        /// </summary>
        public decimal AccumulatedDepreciation { get; set; }

        public decimal EstablishmentAccumulatedDepreciation { get; set; }

        public DateTime EffectiveDate { get; set; }

        public decimal DepreciationRate { get; set; }

        public int DepreciationMethodType { get; set; }

        public decimal UsefulLife { get; set; }

        public decimal MaxDepreciableBookValue { get; set; }

        public decimal SalvageValue { get; set; }

        /// <summary>
        /// Nullable, unlike the other depreciation inputs, so it may be absent.
        /// </summary>
        public decimal? AcquisingElapsedLife { get; set; }

        public int DepreciationState { get; set; }

        public bool IsInitial { get; set; }

        public virtual Asset Asset { get; set; }

        public virtual ICollection<CostPartTransaction> CostPartTransaction { get; set; }

        public virtual ICollection<DepreciationItem> DepreciationItem { get; set; }
    }
}
