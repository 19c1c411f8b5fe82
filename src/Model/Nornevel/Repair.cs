/*
 * Maps a repair header in AST.Repair, numbered and dated within a fiscal year, and owns its
 * RepairItem lines through a collection the constructor starts empty. Version and the audit fields
 * are plain values that the caller sets; nothing here fills them in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.Repair")]
    public class Repair
    {
        public Repair()
        {
            this.RepairItem = new HashSet<RepairItem>();
        }
    
        /// <summary>
        /// Keys are assigned by the application, not the database, so RepairId must be set and
        /// unique before the row is inserted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RepairId { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<int> DLRef { get; set; }
        public Nullable<int> AccountSlRef { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        public int FiscalYearRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual DL DL { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<RepairItem> RepairItem { get; set; }
    }
}
