/*
 * Maps a phone row of GNR.PartyPhone belonging to one party and inherits ViewModelsToken's
 * members. The key is assigned by the application, and the phone text is required and at most 20
 * characters.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Model.Nornevel;

[Table("GNR.PartyPhone")]
public class PartyPhone:ViewModelsToken
{
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartyPhoneId { get; set; }

    public int PartyRef { get; set; }

    public int IsMain { get; set; }

    public int Type { get; set; }

    [Required]
    [StringLength(20)]
    public string Phone { get; set; }

    public int Version { get; set; }

    public virtual Party Party { get; set; }
}
