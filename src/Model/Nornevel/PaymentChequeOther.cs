/*
 * Maps a row of RPA.PaymentChequeOther, which links a receipt cheque to a payment header and keeps
 * a header number and date in its own columns. Its ReceiptChequeHistory set starts empty for each
 * new instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PaymentChequeOther")]
    public class PaymentChequeOther
    {
        public PaymentChequeOther()
        {
            this.ReceiptChequeHistory = new HashSet<ReceiptChequeHistory>();
        }
    
        /// <summary>
        /// The database does not generate this key, so assign it before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentChequeOtherId { get; set; }
        public int ReceiptChequeRef { get; set; }
        public int PaymentHeaderRef { get; set; }
        public int HeaderNumber { get; set; }
        public System.DateTime HeaderDate { get; set; }
    
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ReceiptCheque ReceiptCheque { get; set; }
        public virtual ICollection<ReceiptChequeHistory> ReceiptChequeHistory { get; set; }
    }
}
