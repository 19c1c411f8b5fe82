/*
 * Entity Framework entity for table PAY.PiofyMonthlyCalculation, storing a factor value per
 * employee and YMCode split into day, hour and minute parts. It has no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PiofyMonthlyCalculation")]
    public partial class PiofyMonthlyCalculation
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PiofyMonthlyCalculationId { get; set; }
        public int YMCode { get; set; }
        /// <summary>
        /// EmployeeID is a bare int here, with no navigation property.
        /// </summary>
        public int EmployeeID { get; set; }

        /// <summary>
        /// Validation rejects a null, empty or longer-than-50-character FactorCode when the entity
        /// is saved.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string FactorCode { get; set; }
        /// <summary>
        /// The parts are nullable, so an unset part stays null rather than zero.
        /// </summary>
        public Nullable<int> DayValue { get; set; }
        public Nullable<int> HourValue { get; set; }
        public Nullable<int> MinuteValue { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int State { get; set; }
    }
}
