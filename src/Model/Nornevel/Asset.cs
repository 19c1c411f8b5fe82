/*
 * Entity Framework entity for one asset, with its plaque number and serial, bilingual title,
 * state, group and cost-center DL. It also holds an optional emplacement and receiving party,
 * audit fields and an IsInitial flag. The reference navigations load the group, DL, emplacement
 * and party. The collections reach the rows that name the asset, such as receipts, repairs,
 * transactions, cost parts, depreciation, elimination, sale, salvage, transfer,
 * depreciation-method changes and useable or unuseable items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.Asset")]
public class Asset
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AssetId { get; set; }

    /// <summary>
    /// PlaqueNumber is required, while OldPlaqueNumber and PlaqueSerial may be null.
    /// </summary>
    [Required]
    [StringLength(250)]
    public string PlaqueNumber { get; set; }

    [StringLength(250)]
    public string OldPlaqueNumber { get; set; }

    public int? PlaqueSerial { get; set; }

    [Required]
    [StringLength(250)]
    public string Title { get; set; }

    [Required]
    [StringLength(250)]
    public string Title_En { get; set; }

    public int State { get; set; }

    /// <summary>
    /// AssetGroupRef and CostCenterDlRef are non-nullable, so each asset needs both; EmplacementRef
    /// and ReceiverPartyRef are optional.
    /// </summary>
    public int AssetGroupRef { get; set; }

    public int CostCenterDlRef { get; set; }

    public int? EmplacementRef { get; set; }

    public int? ReceiverPartyRef { get; set; }

    [StringLength(250)]
    public string Description { get; set; }

    [StringLength(250)]
    public string Details { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public bool IsInitial { get; set; }

    public virtual DL DL { get; set; }

    public virtual ICollection<AcquisitionReceiptItem> AcquisitionReceiptItem { get; set; } = new HashSet<AcquisitionReceiptItem>();

    public virtual ICollection<RepairItem> RepairItem { get; set; } = new HashSet<RepairItem>();

    public virtual AssetGroup AssetGroup { get; set; }

    public virtual Emplacement Emplacement { get; set; }

    public virtual Party Party { get; set; }

    /// <summary>
    /// AssetTransaction rows carry their own group, DL, emplacement, party and state columns, so
    /// those values on a transaction are stored apart from the ones on this asset.
    /// </summary>
    public virtual ICollection<AssetTransaction> AssetTransaction { get; set; } = new HashSet<AssetTransaction>();

    public virtual ICollection<CostPart> CostPart { get; set; } = new HashSet<CostPart>();

    public virtual ICollection<Depreciation> Depreciation { get; set; } = new HashSet<Depreciation>();

    public virtual ICollection<EliminationItem> EliminationItem { get; set; } = new HashSet<EliminationItem>();

    public virtual ICollection<SaleItem> SaleItem { get; set; } = new HashSet<SaleItem>();

    public virtual ICollection<SalvageItem> SalvageItem { get; set; } = new HashSet<SalvageItem>();

    public virtual ICollection<TransferItem> TransferItem { get; set; } = new HashSet<TransferItem>();

    public virtual ICollection<ChangeDepreciationMethod> ChangeDepreciationMethod { get; set; } = new HashSet<ChangeDepreciationMethod>();

    public virtual ICollection<UnuseableItem> UnuseableItem { get; set; } = new HashSet<UnuseableItem>();

    public virtual ICollection<UseableItem> UseableItem { get; set; } = new HashSet<UseableItem>();
}
