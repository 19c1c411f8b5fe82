/*
 * Maps a row of the RPA.RefundChequeItem table as an Entity Framework entity that can point to a
 * receipt cheque, a payment cheque and a refund cheque, each through an optional key. The
 * constructor gives the two history collections and the reconciliation collection empty sets, so
 * code can add to them on a new instance without a null check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.RefundChequeItem")]
    public class RefundChequeItem
    {
        public RefundChequeItem()
        {
            this.PaymentChequeHistory = new HashSet<PaymentChequeHistory>();
            this.ReceiptChequeHistory = new HashSet<ReceiptChequeHistory>();
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }
    
        /// <summary>
        /// The key is not generated by the database, so the caller must assign a unique
        /// RefundChequeItemID before saving; if it is left at 0, a second new row would clash on
        /// the key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int RefundChequeItemID { get; set; }
        public Nullable<int> ReceiptChequeRef { get; set; }
        public Nullable<int> PaymentChequeRef { get; set; }
        public Nullable<int> RefundChequeRef { get; set; }
        public Nullable<System.DateTime> HeaderDate { get; set; }
        public Nullable<int> HeaderNumber { get; set; }
        public Nullable<int> State { get; set; }
    
        public virtual PaymentCheque PaymentCheque { get; set; }
        public virtual ICollection<PaymentChequeHistory> PaymentChequeHistory { get; set; }
        public virtual ReceiptCheque ReceiptCheque { get; set; }
        public virtual ICollection<ReceiptChequeHistory> ReceiptChequeHistory { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
        public virtual RefundCheque RefundCheque { get; set; }
    }
}
