/*
 * Entity Framework entity for one asset transaction, recording its type and the asset. It keeps
 * its own copy of the asset's state, group, cost-center DL, emplacement and receiving party, and
 * the fiscal year, date, number and ActivityRef of its activity. AssetTransactionRef optionally
 * links another transaction: AssetTransaction2 is that transaction and AssetTransaction1 holds the
 * rows linking to this one. The collections reach the receipt, repair, cost-part, depreciation,
 * method-change and useable or unuseable rows tied to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.AssetTransaction")]
public class AssetTransaction
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AssetTransactionID { get; set; }

    public int TransactionType { get; set; }

    public int? AssetTransactionRef { get; set; }

    public int AssetRef { get; set; }

    public int AssetState { get; set; }

    public int? CostCenterDlRef { get; set; }

    public int AssetGroupRef { get; set; }

    public int? EmplacementRef { get; set; }

    public int? ReceiverPartyRef { get; set; }

    public int FiscalYearRef { get; set; }

    public DateTime ActivityDate { get; set; }

    /// <summary>
    /// ActivityNumber may be null, while ActivityRef must always be set.
    /// </summary>
    public int? ActivityNumber { get; set; }

    public int ActivityRef { get; set; }

    public virtual DL DL { get; set; }

    public virtual ICollection<AcquisitionReceiptItem> AcquisitionReceiptItem { get; set; } = new HashSet<AcquisitionReceiptItem>();

    public virtual Asset Asset { get; set; }

    public virtual ICollection<AssetTransaction> AssetTransaction1 { get; set; } = new HashSet<AssetTransaction>();

    public virtual AssetGroup AssetGroup { get; set; }

    public virtual AssetTransaction AssetTransaction2 { get; set; }

    public virtual ICollection<CostPartTransaction> CostPartTransaction { get; set; } = new HashSet<CostPartTransaction>();

    /// <summary>
    /// There are two Depreciation collections, so Depreciation rows reference transactions through
    /// two separate relationships.
    /// </summary>
    public virtual ICollection<Depreciation> Depreciation { get; set; } = new HashSet<Depreciation>();

    public virtual ICollection<Depreciation> Depreciation1 { get; set; } = new HashSet<Depreciation>();

    public virtual Emplacement Emplacement { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual Party Party { get; set; }

    public virtual ICollection<ChangeDepreciationMethod> ChangeDepreciationMethod { get; set; } = new HashSet<ChangeDepreciationMethod>();

    public virtual ICollection<RepairItem> RepairItem { get; set; } = new HashSet<RepairItem>();

    public virtual ICollection<UnuseableItem> UnuseableItem { get; set; } = new HashSet<UnuseableItem>();

    public virtual ICollection<UseableItem> UseableItem { get; set; } = new HashSet<UseableItem>();
}
