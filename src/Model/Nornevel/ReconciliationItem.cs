/*
 * Maps one line of a reconciliation to RPA.ReconciliationItem, with a number, date, debit and
 * credit. The line can refer to a receipt draft, a payment draft, a receipt or payment cheque
 * banking item, a payment cheque or a refund cheque item. Each of these has its own nullable
 * reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReconciliationItem")]
    public class ReconciliationItem
    {
        public ReconciliationItem()
        {
            this.ReconciliationItem1 = new HashSet<ReconciliationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReconciliationItemId { get; set; }
        /// <summary>
        /// All six source references are nullable, so the class itself does not require exactly one
        /// of them to be set. Type is stored beside them.
        /// </summary>
        public int? ReceiptDraftRef { get; set; }
        public int? PaymentDraftRef { get; set; }
        public int? ReceiptChequeBankingItemRef { get; set; }
        public int? PaymentChequeBankingItemRef { get; set; }
        public int? PaymentChequeRef { get; set; }
        public int? RefundChequeItemRef { get; set; }
        public int? RelationNo { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Number is required, so validation rejects null and, by default, empty strings.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public int ReconciliationRef { get; set; }
        public int? ReconciliationItemRef { get; set; }

        public virtual PaymentCheque PaymentCheque { get; set; }
        public virtual PaymentChequeBankingItem PaymentChequeBankingItem { get; set; }
        public virtual PaymentDraft PaymentDraft { get; set; }
        public virtual ReceiptChequeBankingItem ReceiptChequeBankingItem { get; set; }
        public virtual ReceiptDraft ReceiptDraft { get; set; }
        public virtual Reconciliation Reconciliation { get; set; }
        /// <summary>
        /// ReconciliationItem2 and ReconciliationItem1 are the single and many ends of a link from
        /// this type to itself.
        /// </summary>
        public virtual ICollection<ReconciliationItem> ReconciliationItem1 { get; set; }
        public virtual ReconciliationItem ReconciliationItem2 { get; set; }
        public virtual RefundChequeItem RefundChequeItem { get; set; }
    }
}
