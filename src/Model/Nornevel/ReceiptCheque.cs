/*
 * Maps one received cheque to RPA.ReceiptCheque for Entity Framework, holding its number, bank
 * details, owner, amount and currency. Each cheque hangs off a ReceiptHeader through
 * ReceiptHeaderRef. Banking items, history rows, payment links and refund items refer back to it
 * through the four collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptCheque")]
    public class ReceiptCheque
    {
        /// <summary>
        /// Each collection starts as an empty HashSet, so child rows can be added to a new cheque
        /// without a null check.
        /// </summary>
        public ReceiptCheque()
        {
            this.PaymentChequeOther = new HashSet<PaymentChequeOther>();
            this.ReceiptChequeBankingItem = new HashSet<ReceiptChequeBankingItem>();
            this.ReceiptChequeHistory = new HashSet<ReceiptChequeHistory>();
            this.RefundChequeItem = new HashSet<RefundChequeItem>();
        }

        /// <summary>
        /// The database does not generate this id, so each new cheque needs a unique one set before
        /// saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptChequeId { get; set; }
        /// <summary>
        /// Required rejects null during validation and, by default, empty strings too. StringLength
        /// caps Number and AccountNo at 50 characters.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Number { get; set; }
        [StringLength(50)]
        public string SecondNumber { get; set; }
        public bool IsGuarantee { get; set; }
        [Required]
        [StringLength(50)]
        public string AccountNo { get; set; }
        /// <summary>
        /// Amount, Rate and AmountInBaseCurrency are stored independently, and no code here derives
        /// one from another.
        /// </summary>
        public decimal Amount { get; set; }
        public DateTime? Date { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int State { get; set; }
        public int? CashRef { get; set; }
        public int ReceiptHeaderRef { get; set; }
        public int? BankRef { get; set; }
        [StringLength(250)]
        public string BranchCode { get; set; }
        [StringLength(250)]
        public string BranchTitle { get; set; }
        public int? LocationRef { get; set; }
        /// <summary>
        /// The header number and date are held on the cheque row itself, so reading them does not
        /// require loading ReceiptHeader.
        /// </summary>
        public int HeaderNumber { get; set; }
        public DateTime HeaderDate { get; set; }
        public int CurrencyRef { get; set; }
        public decimal Rate { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        public int? BankBranchRef { get; set; }
        public int DlRef { get; set; }
        public int Type { get; set; }
        public int? InitState { get; set; }
        [StringLength(20)]
        public string SayadCode { get; set; }
        [StringLength(250)]
        public string ChequeOwner { get; set; }

        public virtual DL DL { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual Location Location { get; set; }
        public virtual Bank Bank { get; set; }
        public virtual BankBranch BankBranch { get; set; }
        public virtual Cash Cash { get; set; }
        public virtual ICollection<PaymentChequeOther> PaymentChequeOther { get; set; }
        public virtual ICollection<ReceiptChequeBankingItem> ReceiptChequeBankingItem { get; set; }
        public virtual ICollection<ReceiptChequeHistory> ReceiptChequeHistory { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
        public virtual ICollection<RefundChequeItem> RefundChequeItem { get; set; }
    }
}
