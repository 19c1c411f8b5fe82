/*
 * Maps a GNR.Shred row: a numbered, dated amount tied to a target and, through DLRef, to DL, in
 * one currency. It has optional interest and penalty figures and accounts, a stored remaining
 * amount and audit fields. Bill items, ShredInfo rows and ShredItem rows point back to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using System.Collections.Generic;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.Shred")]
    public class Shred
    {
        /// <summary>
        /// The three child sets start empty so a new record can gather them before saving.
        /// </summary>
        public Shred()
        {
            this.BillItem = new HashSet<BillItem>();
            this.ShredInfo = new HashSet<ShredInfo>();
            this.ShredItem = new HashSet<ShredItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ShredID { get; set; }
        public int Number { get; set; }
        public int Key { get; set; }
        public int TargetRef { get; set; }
        public int DLRef { get; set; }
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public decimal? InterestAmount { get; set; }
        /// <summary>
        /// TotalAmount and RemainedAmount are stored values, and this class computes neither of
        /// them from Amount or InterestAmount.
        /// </summary>
        public decimal TotalAmount { get; set; }
        public decimal RemainedAmount { get; set; }
        public decimal? PenaltyRate { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public int CurrencyRef { get; set; }
        public int? InterestAccountSLRef { get; set; }
        public int? PenaltyAccountSLRef { get; set; }
        public int RPType { get; set; }

        public virtual DL DL { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<ShredInfo> ShredInfo { get; set; }
        public virtual ICollection<ShredItem> ShredItem { get; set; }
    }
}
