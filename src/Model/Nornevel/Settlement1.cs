/*
 * Maps a PAY.Settlement row, a separate table from CNT.Settlement despite the shared name. It
 * holds a contract's settlement figures, such as net pay, repayments and a total, with an optional
 * accounting voucher and its own SettlementItem1 lines.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.Settlement")]
    public class Settlement1
    {
        public Settlement1()
        {
            this.SettlementItem1 = new HashSet<SettlementItem1>();
        }
    
        /// <summary>
        /// The Key attribute is needed because the Entity Framework convention would look for Id or
        /// Settlement1ID, and this class has neither.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SettlementID { get; set; }
        public int ContractRef { get; set; }
        public int? AccountingVoucherRef { get; set; }
        public decimal? NetPay { get; set; }
        public decimal? NewYearBonusNet { get; set; }
        public decimal? LeaveRepayment { get; set; }
        public decimal? WorkingHistoryRepayment { get; set; }
        public decimal? NotsettledShredAmount { get; set; }
        public decimal? Total { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<SettlementItem1> SettlementItem1 { get; set; }
    }
}
