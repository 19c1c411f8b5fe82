/*
 * Links one GLVoucher to one Voucher through non-nullable integer refs, with its own Version, in
 * the table named "ACC.GLVoucherItem".
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("ACC.GLVoucherItem")]
    public class GLVoucherItem
    {
        /// <summary>
        /// The id is assigned by the caller before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GLVoucherItemId { get; set; }

        public int GLVoucherRef { get; set; }

        public int VoucherRef { get; set; }

        public int Version { get; set; }

        public virtual GLVoucher GLVoucher { get; set; } = null!;

        public virtual Voucher Voucher { get; set; } = null!;
    }
}
