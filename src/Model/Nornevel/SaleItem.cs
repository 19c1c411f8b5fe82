/*
 * Maps one AST.SaleItem line that ties an asset to its Sale header through SaleRef. It records the
 * price, tax and duty both as entered and in base currency, along with the asset transaction the
 * line belongs to.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.SaleItem")]
    public class SaleItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SaleItemID { get; set; }
        public int AssetRef { get; set; }
        public int SaleRef { get; set; }
        public decimal SalePrice { get; set; }
        public decimal SalePriceInBaseCurrency { get; set; }
        /// <summary>
        /// Tax and duty are nullable while the prices are not, so a line may leave tax and duty
        /// unset.
        /// </summary>
        public decimal? Tax { get; set; }
        public decimal? TaxInBaseCurrency { get; set; }
        public decimal? Duty { get; set; }
        public decimal? DutyInBaseCurrency { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public int AssetTransactionRef { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual Sale Sale { get; set; }
    }
}
