/*
 * Entity for AST.Depreciation, a dated depreciation of one asset within a fiscal year, with an
 * optional voucher. It refers to two asset transactions, and its results per cost part are
 * DepreciationItem rows.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.Depreciation")]
public class Depreciation
{
    public Depreciation()
    {
        this.DepreciationItem = new HashSet<DepreciationItem>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DepreciationID { get; set; }

    public DateTime Date { get; set; }

    public int AssetRef { get; set; }

    /// <summary>
    /// AssetTransactionRef and LastAssetTransactionRef are separate required refs to
    /// AssetTransaction, which is why there are two AssetTransaction navigations below.
    /// </summary>
    public int AssetTransactionRef { get; set; }

    public int LastAssetTransactionRef { get; set; }

    public int? VoucherRef { get; set; }

    public int FiscalYearRef { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public int Version { get; set; }

    public virtual Voucher Voucher { get; set; }

    /// <summary>
    /// These navigations are declared nullable even though their refs are not, so code reading them
    /// must allow for null, for instance when they are not loaded.
    /// </summary>
    public virtual Asset? Asset { get; set; }

    public virtual AssetTransaction? AssetTransaction { get; set; }

    public virtual AssetTransaction? AssetTransaction1 { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual ICollection<DepreciationItem> DepreciationItem { get; set; }
}
