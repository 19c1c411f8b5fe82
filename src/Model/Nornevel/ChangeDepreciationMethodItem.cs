/*
 * Child row of a ChangeDepreciationMethod, one per cost part transaction, storing the depreciation
 * setup as decimals: rate, useful life, maximum depreciable value, elapsed life, accumulated
 * depreciation and depreciable book value.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.ChangeDepreciationMethodItem")]
    public class ChangeDepreciationMethodItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ChangeDepreciationMethodItemId { get; set; }

        public int ChangeDepreciationMethodRef { get; set; }

        public int CostPartRef { get; set; }

        public int CostPartTransactionRef { get; set; }

        /// <summary>
        /// This is a plain int; no enum or range check here limits which values it can take.
        /// </summary>
        public int DepreciationMethodType { get; set; }

        public decimal DepreciationRate { get; set; }

        public decimal UsefulLife { get; set; }

        public decimal MaxDepreciableBookValue { get; set; }

        public decimal AssetElapsedLife { get; set; }

        public decimal AccumulatedDepreciation { get; set; }

        public decimal DepreciableBookValue { get; set; }

        public virtual ChangeDepreciationMethod ChangeDepreciationMethod { get; set; }

        public virtual CostPartTransaction CostPartTransaction { get; set; }
    }
}
