/*
 * Holds a GLVoucher header in the table named "ACC.GLVoucher": a number and date within one
 * FiscalYear, audit fields and a version. It also holds the GLVoucherItem rows, each of which
 * carries a reference to a Voucher.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("ACC.GLVoucher")]
    public class GLVoucher
    {
        /// <summary>
        /// Items start as an empty set, so a new voucher can collect GLVoucherItem rows before it
        /// is saved.
        /// </summary>
        public GLVoucher()
        {
            GLVoucherItem = new HashSet<GLVoucherItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GLVoucherId { get; set; }

        /// <summary>
        /// Number is not marked as unique or generated here, so the caller supplies it.
        /// </summary>
        public int Number { get; set; }

        public DateTime Date { get; set; }

        public int FiscalYearRef { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual FiscalYear FiscalYear { get; set; } = null!;

        public virtual ICollection<GLVoucherItem> GLVoucherItem { get; set; }
    }
}
