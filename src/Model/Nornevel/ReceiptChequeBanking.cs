/*
 * Maps a dated, numbered record to RPA.ReceiptChequeBanking that groups ReceiptChequeBankingItem
 * rows within a fiscal year. It may name a bank account or cash box and a voucher. It may also be
 * linked to another record of the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptChequeBanking")]
    public class ReceiptChequeBanking
    {
        /// <summary>
        /// The collections start as empty HashSets, so a new record can take linked and item rows
        /// before it is saved.
        /// </summary>
        public ReceiptChequeBanking()
        {
            this.ReceiptChequeBanking1 = new HashSet<ReceiptChequeBanking>();
            this.ReceiptChequeBankingItem = new HashSet<ReceiptChequeBankingItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptChequeBankingId { get; set; }
        public DateTime Date { get; set; }
        public int Type { get; set; }
        public int? RelationNo { get; set; }
        public int? BankAccountRef { get; set; }
        public int Number { get; set; }
        /// <summary>
        /// The creator, modifier and their dates are nullable, so a row may carry no audit data.
        /// </summary>
        public int? Creator { get; set; }
        public int Version { get; set; }
        public int? ReceiptChequeBankingRef { get; set; }
        public int? CashRef { get; set; }
        public int State { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }
        public int? VoucherRef { get; set; }
        [StringLength(20)]
        public string SubmitNumber { get; set; }

        public virtual Voucher Voucher { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual BankAccount BankAccount { get; set; }
        public virtual Cash Cash { get; set; }
        /// <summary>
        /// ReceiptChequeBanking2 is the single end and ReceiptChequeBanking1 the many end of a
        /// relationship from this type to itself.
        /// </summary>
        public virtual ICollection<ReceiptChequeBanking> ReceiptChequeBanking1 { get; set; }
        public virtual ReceiptChequeBanking ReceiptChequeBanking2 { get; set; }
        public virtual ICollection<ReceiptChequeBankingItem> ReceiptChequeBankingItem { get; set; }
    }
}
