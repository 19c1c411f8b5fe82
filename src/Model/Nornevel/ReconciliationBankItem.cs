/*
 * Maps one bank-side line of a reconciliation to RPA.ReconciliationBankItem, with a number, date,
 * debit and credit, and optionally a source BankBillItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReconciliationBankItem")]
    public class ReconciliationBankItem
    {
        public ReconciliationBankItem()
        {
            this.ReconciliationBankItem1 = new HashSet<ReconciliationBankItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReconciliationBankItemId { get; set; }
        public int? BankBillItemRef { get; set; }
        public int? RelationNo { get; set; }
        [Required]
        [StringLength(255)]
        public string Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Debit and Credit are separate non-nullable columns, and each is 0 when not set.
        /// </summary>
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }
        public int ReconciliationRef { get; set; }
        public int? ReconciliationBankItemRef { get; set; }

        public virtual BankBillItem BankBillItem { get; set; }
        public virtual Reconciliation Reconciliation { get; set; }
        /// <summary>
        /// ReconciliationBankItem2 and ReconciliationBankItem1 are the single and many ends of a
        /// link from this type to itself. RelationNo and ReconciliationBankItemRef are nullable.
        /// </summary>
        public virtual ICollection<ReconciliationBankItem> ReconciliationBankItem1 { get; set; }
        public virtual ReconciliationBankItem ReconciliationBankItem2 { get; set; }
    }
}
