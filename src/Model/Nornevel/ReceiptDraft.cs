/*
 * Maps a draft received on a receipt to RPA.ReceiptDraft, with its number, date, amount and
 * currency, under one ReceiptHeader. Reconciliation items point back to it through the
 * ReconciliationItem collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptDraft")]
    public class ReceiptDraft
    {
        public ReceiptDraft()
        {
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }

        /// <summary>
        /// The application assigns this key, not the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptDraftId { get; set; }
        [StringLength(100)]
        public string Number { get; set; }
        public DateTime? Date { get; set; }
        /// <summary>
        /// Amount may be null, while Rate and AmountInBaseCurrency may not. A draft with no amount
        /// therefore still stores those values, which are 0 unless set.
        /// </summary>
        public decimal? Amount { get; set; }
        public int? BankAccountRef { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int ReceiptHeaderRef { get; set; }
        public int HeaderNumber { get; set; }
        public DateTime HeaderDate { get; set; }
        public int CurrencyRef { get; set; }
        public decimal Rate { get; set; }
        public decimal AmountInBaseCurrency { get; set; }

        public virtual Currency Currency { get; set; }
        public virtual BankAccount BankAccount { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
    }
}
