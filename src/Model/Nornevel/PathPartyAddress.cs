/*
 * Maps a DST.PathPartyAddress row that places one party address on an area-and-path record at
 * position RowOrder, with audit fields for the creator and the last modifier.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("DST.PathPartyAddress")]
public class PathPartyAddress
{
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PathPartyAddressId { get; set; }

    /// <summary>
    /// RowOrder is a plain int, and nothing here keeps it unique or gapless within a path.
    /// </summary>
    public int RowOrder { get; set; }

    public int AreaAndPathRef { get; set; }

    public int PartyAddressRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual AreaAndPath AreaAndPath { get; set; }

    public virtual PartyAddress PartyAddress { get; set; }
}
