/*
 * Entity for INV.InventoryWeighbridge, holding a device's Model code and its serial-line settings
 * (baud rate, data bits, stop bits, parity) as plain ints, plus audit fields. The caller assigns
 * the ID, not the database.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;

[Table("INV.InventoryWeighbridge")]
public class InventoryWeighbridge
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryWeighbridgeID { get; set; }
    public int Model { get; set; }
    public int BaudRate { get; set; }
    public int DataBits { get; set; }
    public int StopBits { get; set; }
    public int Parity { get; set; }
    public int Creator { get; set; }
    public System.DateTime CreationDate { get; set; }
    public int LastModifier { get; set; }
    public System.DateTime LastModificationDate { get; set; }
    public int Version { get; set; }
}
