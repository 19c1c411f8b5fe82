/*
 * Maps one cheque's line within a ReceiptChequeBanking record to RPA.ReceiptChequeBankingItem. The
 * item joins a ReceiptCheque to that record and keeps its own State. It also stores HeaderNumber,
 * HeaderDate and HeaderState on its own row. History and reconciliation rows refer back to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptChequeBankingItem")]
    public class ReceiptChequeBankingItem
    {
        /// <summary>
        /// The collections start empty, so a new item can gain linked, history and reconciliation
        /// rows without null checks.
        /// </summary>
        public ReceiptChequeBankingItem()
        {
            this.ReceiptChequeBankingItem1 = new HashSet<ReceiptChequeBankingItem>();
            this.ReceiptChequeHistory = new HashSet<ReceiptChequeHistory>();
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptChequeBankingItemId { get; set; }
        public int ReceiptChequeBankingRef { get; set; }
        public int ReceiptChequeRef { get; set; }
        public int? ReceiptChequeBankingItemRef { get; set; }
        public DateTime? ForcastDate { get; set; }
        public int State { get; set; }
        public DateTime HeaderDate { get; set; }
        public int HeaderNumber { get; set; }
        /// <summary>
        /// BankAccountRef and CashRef are both nullable, so an item may name either one, both or
        /// neither.
        /// </summary>
        public int? BankAccountRef { get; set; }
        public int? CashRef { get; set; }
        public int HeaderState { get; set; }

        public virtual BankAccount BankAccount { get; set; }
        public virtual Cash Cash { get; set; }
        public virtual ReceiptCheque ReceiptCheque { get; set; }
        public virtual ReceiptChequeBanking ReceiptChequeBanking { get; set; }
        /// <summary>
        /// ReceiptChequeBankingItem2 and ReceiptChequeBankingItem1 are the single and many ends of
        /// a link from this type to itself.
        /// </summary>
        public virtual ICollection<ReceiptChequeBankingItem> ReceiptChequeBankingItem1 { get; set; }
        public virtual ReceiptChequeBankingItem ReceiptChequeBankingItem2 { get; set; }
        public virtual ICollection<ReceiptChequeHistory> ReceiptChequeHistory { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
    }
}
