/*
 * Maps a row of RPA.PaymentDraft: one draft amount under a payment header, held in its own
 * currency with a rate and also in the base currency, plus optional bank fee figures. Number, date
 * and bank account may be absent. The reconciliation set starts empty for each new draft.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PaymentDraft")]
    public class PaymentDraft
    {
        public PaymentDraft()
        {
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentDraftId { get; set; }
        public Nullable<int> Number { get; set; }
        public Nullable<System.DateTime> Date { get; set; }
        public decimal Amount { get; set; }
        public Nullable<int> BankAccountRef { get; set; }
        /// <summary>
        /// Both descriptions are optional and limited to 4000 characters, by validation and by
        /// column size.
        /// </summary>
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int PaymentHeaderRef { get; set; }
        public int HeaderNumber { get; set; }
        public System.DateTime HeaderDate { get; set; }
        public int CurrencyRef { get; set; }
        /// <summary>
        /// Rate, Amount and AmountInBaseCurrency are stored separately and nothing here derives one
        /// from the others, so code that changes the amount must also set the base-currency value.
        /// </summary>
        public decimal Rate { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        public Nullable<decimal> BankFeeAmount { get; set; }
        public Nullable<decimal> BankFeeAmountInBaseCurrency { get; set; }
        public Nullable<decimal> BankFeeAmountRate { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual BankAccount BankAccount { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
    }
}
