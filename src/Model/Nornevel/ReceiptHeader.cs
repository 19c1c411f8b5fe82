/*
 * Maps a receipt header to RPA.ReceiptHeader, the parent that receipt cheques, drafts and POS
 * receipts hang from through their ReceiptHeaderRef. It holds the DL party, an optional account
 * and cash box, currency and rate, and totals and discount in both currencies. It also holds the
 * fiscal year, voucher and audit fields. Settlements, bills, payments, quotations and other
 * entities refer back to it through its collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptHeader")]
    public class ReceiptHeader
    {
        /// <summary>
        /// Fifteen collections start as empty HashSets, so items of any kind can be added to a new
        /// header before it is saved.
        /// </summary>
        public ReceiptHeader()
        {
            this.ContractPreReceiptItem = new HashSet<ContractPreReceiptItem>();
            this.Guarantee = new HashSet<Guarantee>();
            this.GuaranteeOperation = new HashSet<GuaranteeOperation>();
            this.Settlement = new HashSet<Settlement>();
            this.StatusOnAccountItem = new HashSet<StatusOnAccountItem>();
            this.StatusReceiptItem = new HashSet<StatusReceiptItem>();
            this.BillItem = new HashSet<BillItem>();
            this.ShredItem = new HashSet<ShredItem>();
            this.PaymentHeader = new HashSet<PaymentHeader>();
            this.PosSettlement = new HashSet<PosSettlement>();
            this.ReceiptCheque = new HashSet<ReceiptCheque>();
            this.ReceiptDraft = new HashSet<ReceiptDraft>();
            this.Quotation = new HashSet<Quotation>();
            this.ReceiptPos = new HashSet<ReceiptPos>();
            this.RefundCheque = new HashSet<RefundCheque>();
        }

        /// <summary>
        /// The database does not generate this id, so the application must supply a unique one.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptHeaderId { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// AccountSlRef is nullable, so a header may have no account, while DlRef is always
        /// required.
        /// </summary>
        public int? AccountSlRef { get; set; }
        public int DlRef { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        /// <summary>
        /// Description is required, so validation rejects null and, by default, an empty text.
        /// </summary>
        [Required]
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        /// <summary>
        /// Discount and TotalAmount are non-nullable, while DiscountRate and the base-currency
        /// discount and total are nullable. Nothing here computes one from another.
        /// </summary>
        public decimal Discount { get; set; }
        public decimal TotalAmount { get; set; }
        public int ItemType { get; set; }
        public int State { get; set; }
        /// <summary>
        /// CreatorForm is required and limited to 50 characters, so every saved header must name
        /// one.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string CreatorForm { get; set; }
        public int? Creator { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public int Version { get; set; }
        public decimal Rate { get; set; }
        public int? CashRef { get; set; }
        public decimal? Amount { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        public int FiscalYearRef { get; set; }
        public int? VoucherRef { get; set; }
        public decimal? DiscountRate { get; set; }
        public decimal? DiscountInBaseCurrency { get; set; }
        public decimal? TotalAmountInBaseCurrency { get; set; }
        /// <summary>
        /// The Guid is stored as text of at most 36 characters, the length of a GUID in its
        /// standard hyphenated form.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        /// <summary>
        /// The database computes this value. Entity Framework reads it back after insert or update
        /// and never writes it, so setting it in code does not change the stored value.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? ReceiptAmount { get; set; }

        public virtual Account Account { get; set; }
        public virtual DL DL { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<ContractPreReceiptItem> ContractPreReceiptItem { get; set; }
        public virtual ICollection<Guarantee> Guarantee { get; set; }
        public virtual ICollection<GuaranteeOperation> GuaranteeOperation { get; set; }
        public virtual ICollection<Settlement> Settlement { get; set; }
        public virtual ICollection<StatusOnAccountItem> StatusOnAccountItem { get; set; }
        public virtual ICollection<StatusReceiptItem> StatusReceiptItem { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<ShredItem> ShredItem { get; set; }
        public virtual Cash Cash { get; set; }
        public virtual ICollection<PaymentHeader> PaymentHeader { get; set; }
        public virtual ICollection<PosSettlement> PosSettlement { get; set; }
        public virtual ICollection<ReceiptCheque> ReceiptCheque { get; set; }
        public virtual ICollection<ReceiptDraft> ReceiptDraft { get; set; }
        public virtual ICollection<Quotation> Quotation { get; set; }
        public virtual ICollection<ReceiptPos> ReceiptPos { get; set; }
        public virtual ICollection<RefundCheque> RefundCheque { get; set; }
    }
}
