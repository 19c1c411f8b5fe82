/*
 * Maps one history entry for a received cheque to RPA.ReceiptChequeHistory, recording a state, a
 * type and a date. Every entry names its cheque. Links to a banking item, a payment, a refund item
 * or another history entry are optional.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptChequeHistory")]
    public class ReceiptChequeHistory
    {
        /// <summary>
        /// The collection of linked entries starts empty, so entries can be chained before saving.
        /// </summary>
        public ReceiptChequeHistory()
        {
            this.ReceiptChequeHistory1 = new HashSet<ReceiptChequeHistory>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptChequeHistoryId { get; set; }
        public int State { get; set; }
        public int Type { get; set; }
        public DateTime Date { get; set; }
        public int? ReceiptChequeHistoryRef { get; set; }
        public int ReceiptChequeRef { get; set; }
        /// <summary>
        /// These references are nullable, so an entry may carry any combination of them, including
        /// none.
        /// </summary>
        public int? ReceiptChequeBankingItemRef { get; set; }
        public int? PaymentChequeOtherRef { get; set; }
        public int? RefundChequeItemRef { get; set; }

        public virtual PaymentChequeOther PaymentChequeOther { get; set; }
        public virtual ReceiptCheque ReceiptCheque { get; set; }
        public virtual ReceiptChequeBankingItem ReceiptChequeBankingItem { get; set; }
        public virtual ICollection<ReceiptChequeHistory> ReceiptChequeHistory1 { get; set; }
        public virtual ReceiptChequeHistory ReceiptChequeHistory2 { get; set; }
        public virtual RefundChequeItem RefundChequeItem { get; set; }
    }
}
