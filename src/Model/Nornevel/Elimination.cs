/*
 * Maps a row of the AST.Elimination table: a numbered, dated header tied to a fiscal year,
 * optionally to a voucher and an account. It owns EliminationItem rows through a collection the
 * constructor starts as an empty HashSet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.Elimination")]
    public class Elimination
    {
        public Elimination()
        {
            this.EliminationItem = new HashSet<EliminationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EliminationID { get; set; }

        public int Number { get; set; }

        public System.DateTime Date { get; set; }

        /// <summary>
        /// VoucherRef and LossSLRef are nullable, so a header can be stored without either one.
        /// FiscalYearRef is a plain int and always holds a value, which is zero if never set.
        /// </summary>
        public Nullable<int> VoucherRef { get; set; }

        public int FiscalYearRef { get; set; }

        public Nullable<int> LossSLRef { get; set; }

        [StringLength(255)]
        public string Description { get; set; }

        [StringLength(255)]
        public string Description_En { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public System.DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public System.DateTime LastModificationDate { get; set; }

        public virtual Account Account { get; set; }

        public virtual Voucher Voucher { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<EliminationItem> EliminationItem { get; set; }
    }
}
