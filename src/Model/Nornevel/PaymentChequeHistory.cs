/*
 * Maps a row of RPA.PaymentChequeHistory: one dated state-and-type entry for a payment cheque. It
 * can also point to a banking item, a refund cheque item and another history entry. The integer
 * Ref columns carry the keys, while the virtual properties expose the linked entities.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PaymentChequeHistory")]
    public class PaymentChequeHistory
    {
        public PaymentChequeHistory()
        {
            // The type refers to itself twice, as this collection and as PaymentChequeHistory2, so
            // history rows can link to other history rows. Starting with an empty set lets new
            // rows be added before saving.
            this.PaymentChequeHistory1 = new HashSet<PaymentChequeHistory>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentChequeHistoryId { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<int> DurationType { get; set; }
        public Nullable<int> PaymentChequeHistoryRef { get; set; }
        public int PaymentChequeRef { get; set; }
        public Nullable<int> PaymentChequeBankingItemRef { get; set; }
        public Nullable<int> RefundChequeItemRef { get; set; }
    
        public virtual PaymentCheque PaymentCheque { get; set; }
        public virtual PaymentChequeBankingItem PaymentChequeBankingItem { get; set; }
        public virtual ICollection<PaymentChequeHistory> PaymentChequeHistory1 { get; set; }
        public virtual PaymentChequeHistory PaymentChequeHistory2 { get; set; }
        public virtual RefundChequeItem RefundChequeItem { get; set; }
    }
}
