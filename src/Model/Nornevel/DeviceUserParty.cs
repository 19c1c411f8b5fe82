/*
 * Entity for GNR.DeviceUserParty, linking a device to a user and optionally a party, with a
 * version and a key assigned by the application.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.DeviceUserParty")]
public class DeviceUserParty
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DeviceUserPartyId { get; set; }

    public int DeviceRef { get; set; }

    public int UserRef { get; set; }

    public int? PartyRef { get; set; }

    public int Version { get; set; }

    public virtual User User { get; set; }

    public virtual Device Device { get; set; }

    public virtual Party Party { get; set; }
}
