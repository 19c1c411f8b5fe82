/*
 * Entity Framework entity for an asset class, with a code, a bilingual title and three optional SL
 * references for asset, depreciation and accumulated depreciation. A class can have an optional
 * parent class: AssetClass2 is the parent and AssetClass1 holds the child classes. AssetGroup
 * lists the groups placed in this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.AssetClass")]
public class AssetClass
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AssetClassID { get; set; }

    [Required]
    [StringLength(250)]
    public string Code { get; set; }

    [Required]
    [StringLength(400)]
    public string Title { get; set; }

    [Required]
    [StringLength(400)]
    public string Title_En { get; set; }

    public int? AssetSLRef { get; set; }

    public int? DepreciationSLRef { get; set; }

    public int? AccumulatedDepreciationSLRef { get; set; }

    /// <summary>
    /// This reference is nullable, so a class without a parent sits at the top of the hierarchy.
    /// </summary>
    public int? AssetClassRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual Account Account { get; set; }

    public virtual Account Account1 { get; set; }

    public virtual Account Account2 { get; set; }

    public virtual ICollection<AssetClass> AssetClass1 { get; set; } = new HashSet<AssetClass>();

    public virtual AssetClass AssetClass2 { get; set; }

    public virtual ICollection<AssetGroup> AssetGroup { get; set; } = new HashSet<AssetGroup>();
}
