/*
 * Maps a row of the INV.InventoryWeighing table for Entity Framework, holding input and output
 * scale readings with driver, vehicle, transport cost and audit columns. The constructor starts
 * the delivery-item collection empty. The virtual navigation properties let EF attach the related
 * weighbridge configuration, item, unit and delivery rows. Keys are assigned by the application
 * rather than the database.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.InventoryWeighing")]
    public class InventoryWeighing
    {
        public InventoryWeighing()
        {
            // Starting with an empty set means code adding delivery items to a newly constructed
            // weighing never meets a null collection, and adding the same instance twice keeps one
            // entry.
            this.InventoryDeliveryItem = new HashSet<InventoryDeliveryItem>();
        }
    
        /// <summary>
        /// With DatabaseGeneratedOption.None, EF sends this value on insert exactly as given, so
        /// the caller must assign a unique ID before saving; an unset value is inserted as 0.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InventoryWeighingID { get; set; }
        public int WeighbridgeConfigurationRef { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public int Type { get; set; }
        public int ItemRef { get; set; }
        /// <summary>
        /// The time and quantity pairs are nullable, so a weighing can be stored with only one side
        /// recorded, for example the input reading before any output reading exists.
        /// </summary>
        public Nullable<System.DateTime> InputTime { get; set; }
        public Nullable<System.DateTime> OutputTime { get; set; }
        public Nullable<decimal> InputQuantity { get; set; }
        public Nullable<decimal> OutputQuantity { get; set; }
        public decimal WastePercent { get; set; }
        [StringLength(255)]
        public string Driver { get; set; }
        [StringLength(127)]
        public string DrivingLicenseNumber { get; set; }
        [StringLength(255)]
        public string VehicleType { get; set; }
        [StringLength(127)]
        public string VehicleNumber { get; set; }
        [StringLength(127)]
        public string WayBillNumber { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public int State { get; set; }
        public bool IsManual { get; set; }
        public int FiscalYearRef { get; set; }
        public int UnitRefConf { get; set; }
        public bool IsPrimaryUnit { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public Nullable<int> VendorDLRef { get; set; }
        public Nullable<decimal> TransportPrice { get; set; }
        public Nullable<decimal> TransportTax { get; set; }
        public Nullable<decimal> TransportDuty { get; set; }
        [StringLength(250)]
        public string City { get; set; }
    
        public virtual ICollection<InventoryDeliveryItem> InventoryDeliveryItem { get; set; }
        public virtual InventoryWeighbridgeConfiguration InventoryWeighbridgeConfiguration { get; set; }
        public virtual Item Item { get; set; }
        public virtual Unit Unit { get; set; }
    }
}
