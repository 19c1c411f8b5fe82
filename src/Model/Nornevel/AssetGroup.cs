/*
 * Entity Framework entity for an asset group. It holds a code and bilingual title, a depreciation
 * rate, useful life and method, and a maximum depreciable book value and salvage value. Each group
 * falls under one required asset class. Assets, receipt items and asset transactions point back to
 * it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.AssetGroup")]
public class AssetGroup
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AssetGroupID { get; set; }

    [Required]
    [StringLength(250)]
    public string Code { get; set; }

    [Required]
    [StringLength(400)]
    public string Title { get; set; }

    [Required]
    [StringLength(400)]
    public string Title_En { get; set; }

    /// <summary>
    /// No range attributes are set on these decimals, so EF validation accepts any value, zero and
    /// negatives included.
    /// </summary>
    public decimal DepreciationRate { get; set; }

    public decimal UsefulLife { get; set; }

    public int DepreciationMethod { get; set; }

    public decimal MaxDepreciableBookValue { get; set; }

    public decimal SalvageValue { get; set; }

    /// <summary>
    /// This reference is non-nullable, so each group must belong to a class.
    /// </summary>
    public int AssetClassRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual ICollection<AcquisitionReceiptItem> AcquisitionReceiptItem { get; set; } = new HashSet<AcquisitionReceiptItem>();

    public virtual ICollection<Asset> Asset { get; set; } = new HashSet<Asset>();

    public virtual AssetClass AssetClass { get; set; }

    public virtual ICollection<AssetTransaction> AssetTransaction { get; set; } = new HashSet<AssetTransaction>();
}
