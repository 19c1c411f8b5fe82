/*
 * Maps an SLS.InvoiceReceiptChequeInfo row describing a cheque received against an invoice, with
 * its bank, account and an optional settlement item link.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.InvoiceReceiptChequeInfo")]
    public class InvoiceReceiptChequeInfo
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InvoiceReceiptChequeInfoId { get; set; }
        public int InvoiceRef { get; set; }
        /// <summary>
        /// Required with StringLength(50) makes validation reject a null, empty or whitespace-only
        /// number, or one longer than 50 characters; AccountNo below follows the same rule.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Number { get; set; }
        public decimal Amount { get; set; }
        public System.DateTime Date { get; set; }
        [Required]
        [StringLength(50)]
        public string AccountNo { get; set; }
        public int BankRef { get; set; }
        public Nullable<int> PartyAccountSettlementItemRef { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual PartyAccountSettlementItem PartyAccountSettlementItem { get; set; }
        public virtual Invoice Invoice { get; set; }
    }
}
