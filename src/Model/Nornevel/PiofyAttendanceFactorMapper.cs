/*
 * Entity Framework entity for table PAY.PiofyAttendanceFactorMapper, linking an Element to a
 * PiofyAttendanceFactor through foreign keys, with version and audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PiofyAttendanceFactorMapper")]
    public partial class PiofyAttendanceFactorMapper
    {
        /// <summary>
        /// With DatabaseGeneratedOption.None, the application supplies this key; the database does
        /// not.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PiofyAttendanceFactorMapperId { get; set; }
        public int ElementRef { get; set; }
        public int PiofyAttendanceFactorRef { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Creator and LastModifier are plain ints with no navigation properties, so no related
        /// entity is loaded through them.
        /// </summary>
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Element Element { get; set; }
        public virtual PiofyAttendanceFactor PiofyAttendanceFactor { get; set; }
    }
}
