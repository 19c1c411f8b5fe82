/*
 * Maps the GNR.Truck table: a vehicle with titles in two languages, a required vehicle number,
 * optional weight and volume limits, an optional broker party and an active flag, plus the hot and
 * cold distributions that reference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("GNR.Truck")]
    public class Truck
    {
        /// <summary>
        /// Both distribution collections start empty, so code can add to them on a new truck
        /// without null checks.
        /// </summary>
        public Truck()
        {
            this.ColdDistribution = new HashSet<ColdDistribution>();
            this.HotDistribution = new HashSet<HotDistribution>();
        }
    
        /// <summary>
        /// The key comes from the caller because the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TruckID { get; set; }
        public Nullable<int> BrokerPartyRef { get; set; }

        [Required]
        [StringLength(255)]
        public string Title { get; set; }

        [Required]
        [StringLength(255)]
        public string Title_En { get; set; }

        /// <summary>
        /// VehicleNumber is required and capped at 127 characters, while DrivingLicenseNumber below
        /// has the same cap but may be null.
        /// </summary>
        [Required]
        [StringLength(127)]
        public string VehicleNumber { get; set; }

        [StringLength(127)]
        public string DrivingLicenseNumber { get; set; }
        /// <summary>
        /// The four limits are nullable, so null means no value was recorded for that bound.
        /// </summary>
        public Nullable<decimal> MinimumWeight { get; set; }
        public Nullable<decimal> MaximumWeight { get; set; }
        public Nullable<decimal> MinimumVolumeCapacity { get; set; }
        public Nullable<decimal> MaximumVolumeCapacity { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public Nullable<int> BrokerPartyCode { get; set; }
        public bool IsActive { get; set; }
    
        public virtual ICollection<ColdDistribution> ColdDistribution { get; set; }
        public virtual ICollection<HotDistribution> HotDistribution { get; set; }
        public virtual Party Party { get; set; }
    }
}
