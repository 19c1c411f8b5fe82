/*
 * Maps a PAY.Leave row for one Personnel record and date. It holds a required SystemRemainder, an
 * optional UserRemainder, year and month integers, and audit fields.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PAY.Leave")]
    public partial class Leave
    {
        /// <summary>
        /// The application supplies LeaveId, because the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int LeaveId { get; set; }
        public int PersonnelRef { get; set; }
        public System.DateTime Date { get; set; }
        public int SystemRemainder { get; set; }
        /// <summary>
        /// Unlike SystemRemainder this is nullable, so a missing user value stays null rather than
        /// becoming zero.
        /// </summary>
        public Nullable<int> UserRemainder { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Solaryear { get; set; }
        public int Month { get; set; }
    
        public virtual Personnel Personnel { get; set; }
    }
}
