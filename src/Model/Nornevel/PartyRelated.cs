/*
 * Maps a related contact of a party in GNR.PartyRelated, with name and post in two languages plus
 * an optional phone and email, each capped at its StringLength.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel;

[System.ComponentModel.DataAnnotations.Schema.Table("GNR.PartyRelated")]
public class PartyRelated
{
     [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
    public int PartyRelatedId { get; set; }

    public int PartyRef { get; set; }

    /// <summary>
    /// Unlike the address and phone entities, IsMain here is a nullable bool, so null is a third
    /// state besides true and false.
    /// </summary>
    public bool? IsMain { get; set; }
    [Required]
    [StringLength(250)]
    public string Name { get; set; }
    [StringLength(250)]
    public string Post { get; set; }
    [Required]
    [StringLength(250)]
    public string Name_En { get; set; }

    [StringLength(250)]
    public string Post_En { get; set; }

    [StringLength(50)]
    public string Phone { get; set; }

    [StringLength(50)]
    public string Email { get; set; }

    public int Version { get; set; }

    public virtual Party Party { get; set; }
}
