/*
 * Entity Framework entity for an area or path node, with a type, code, bilingual title and active
 * flag. Nodes form a tree through ParentAreaAndPathRef: AreaAndPath2 is the single parent and
 * AreaAndPath1 holds the children. The other collections reach the commission, distribution,
 * ordering and party-address rows tied to the node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("DST.AreaAndPath")]
public class AreaAndPath
{
    /// <summary>
    /// The key is spelled Id rather than ID; EF's key convention matches either. The value is
    /// supplied by the application, not the database.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AreaAndPathId { get; set; }

    public int Type { get; set; }

    [Required]
    [StringLength(40)]
    public string Code { get; set; }

    [Required]
    [StringLength(250)]
    public string Title { get; set; }

    [Required]
    [StringLength(250)]
    public string Title_En { get; set; }

    public bool IsActive { get; set; }

    /// <summary>
    /// This reference is nullable, so a node with no parent sits at the top of the tree.
    /// </summary>
    public int? ParentAreaAndPathRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual ICollection<AreaAndPath> AreaAndPath1 { get; set; } = new HashSet<AreaAndPath>();

    public virtual AreaAndPath AreaAndPath2 { get; set; }

    public virtual ICollection<CommissionArea> CommissionArea { get; set; } = new HashSet<CommissionArea>();

    public virtual ICollection<HotDistributionPath> HotDistributionPath { get; set; } = new HashSet<HotDistributionPath>();

    public virtual ICollection<HotDistributionUnexecutedAct> HotDistributionUnexecutedAct { get; set; } = new HashSet<HotDistributionUnexecutedAct>();

    public virtual ICollection<OrderingFailureItem> OrderingFailureItem { get; set; } = new HashSet<OrderingFailureItem>();

    public virtual ICollection<OrderingSchedule> OrderingSchedule { get; set; } = new HashSet<OrderingSchedule>();

    public virtual ICollection<PathPartyAddress> PathPartyAddress { get; set; } = new HashSet<PathPartyAddress>();
}
