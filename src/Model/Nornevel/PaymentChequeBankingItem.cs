/*
 * Maps one row of table RPA.PaymentChequeBankingItem to an entity that links a payment cheque to a
 * cheque-banking record and, optionally, to a bank account. The integer Ref properties hold key
 * values, and the virtual properties expose the related rows. The constructor gives every new item
 * empty history and reconciliation sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PaymentChequeBankingItem")]
    public class PaymentChequeBankingItem
    {
        public PaymentChequeBankingItem()
        {
            this.PaymentChequeHistory = new HashSet<PaymentChequeHistory>();
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }
    
        /// <summary>
        /// None means the database does not generate this key, so code must assign a unique id
        /// before the row is saved.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentChequeBankingItemId { get; set; }
        public int PaymentChequeBankingRef { get; set; }
        public int PaymentChequeRef { get; set; }
        public System.DateTime HeaderDate { get; set; }
        public int HeaderNumber { get; set; }
        public Nullable<int> BankAccountRef { get; set; }
    
        public virtual BankAccount BankAccount { get; set; }
        public virtual PaymentCheque PaymentCheque { get; set; }
        public virtual PaymentChequeBanking PaymentChequeBanking { get; set; }
        public virtual ICollection<PaymentChequeHistory> PaymentChequeHistory { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
    }
}
