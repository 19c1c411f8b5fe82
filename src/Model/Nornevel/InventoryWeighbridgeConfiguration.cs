/*
 * Entity for INV.InventoryWeighbridgeConfiguration, one set of settings for the weighbridge
 * identified by InventoryWeighbridgeRef. It repeats the Model and serial-line values and adds the
 * Port, a measuring Unit, AutoClose and StabilityCheckTime. Weighings that reference it form the
 * InventoryWeighing collection, which the constructor starts as an empty HashSet.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
namespace LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;

[Table("INV.InventoryWeighbridgeConfiguration")]
public class InventoryWeighbridgeConfiguration
{
    public InventoryWeighbridgeConfiguration()
    {
        this.InventoryWeighing = new HashSet<InventoryWeighing>();
    }
    
    /// <summary>
    /// The key is not generated by the database, so it must be set before insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int InventoryWeighbridgeConfigurationID { get; set; }
    public int InventoryWeighbridgeRef { get; set; }
    public int Model { get; set; }
    public int Port { get; set; }
    /// <summary>
    /// UnitRef is a required int, so every configuration points at a Unit row.
    /// </summary>
    public int UnitRef { get; set; }
    public int BaudRate { get; set; }
    public int DataBits { get; set; }
    public int StopBits { get; set; }
    public int Parity { get; set; }
    public int AutoClose { get; set; }
    public int StabilityCheckTime { get; set; }
    public int Creator { get; set; }
    public System.DateTime CreationDate { get; set; }
    public int LastModifier { get; set; }
    public System.DateTime LastModificationDate { get; set; }
    public int Version { get; set; }
    /// <summary>
    /// UseIncompleteWeighingInVoucher is a non-nullable bool. A new instance holds false until it
    /// is set.
    /// </summary>
    public bool UseIncompleteWeighingInVoucher { get; set; }
    
    public virtual ICollection<InventoryWeighing> InventoryWeighing { get; set; }
    public virtual Unit Unit { get; set; }
}
