/*
 * Holds a receipt header row with its ledger, currency, cash, account, voucher and audit columns,
 * and its draft, cheque and POS line lists.
 */
namespace LorviVan.ViewModels.Nornevel.ViewModelReceiptHeader
{
    /// <summary>
    /// A receipt as RPA.vwReceiptHeader shows it, with its draft, cheque and POS lines.
    /// </summary>
    public class ViewModelReceipt
    {
        public int ReceiptHeaderId { get; set; }
        public int Type { get; set; }
        public int DlRef { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Guid is held as text, not as System.Guid.
        /// </summary>
        public string Guid { get; set; }
        public int CurrencyRef { get; set; }
        public string Description { get; set; }
        public int? Creator { get; set; }
        /// <summary>
        /// Creator and LastModifier are nullable ids, each with a local name and an _En name.
        /// </summary>
        public string CreatorName { get; set; }
        public string CreatorName_En { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public string LastModifierName { get; set; }
        public string LastModifierName_En { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public int Version { get; set; }
        public decimal Discount { get; set; }
        /// <summary>
        /// Amounts with nullable types may be absent; Discount, TotalAmount and
        /// AmountInBaseCurrency default to zero.
        /// </summary>
        public decimal? ReceiptAmount { get; set; }
        public decimal TotalAmount { get; set; }
        public int ItemType { get; set; }
        public string CurrencyTitle { get; set; }
        public int State { get; set; }
        public string CreatorForm { get; set; }
        public string DlTitle { get; set; }
        public string DlTitle_En { get; set; }
        public string DlCode { get; set; }
        /// <summary>
        /// Rate is a non-nullable decimal, so it is zero when not set.
        /// </summary>
        public decimal Rate { get; set; }
        public int? CashRef { get; set; }
        public decimal? Amount { get; set; }
        public string CashTitle { get; set; }
        public string CashTitle_En { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        public string AccountCode { get; set; }
        public string AccountTitle { get; set; }
        public string AccountTitle_En { get; set; }
        public int? AccountSlRef { get; set; }
        public int FiscalYearRef { get; set; }
        /// <summary>
        /// VoucherRef, VoucherNumber and VoucherDate are nullable, so a receipt can be held with no
        /// voucher.
        /// </summary>
        public int? VoucherRef { get; set; }
        public int? VoucherNumber { get; set; }
        public DateTime? VoucherDate { get; set; }
        public decimal? TotalAmountInBaseCurrency { get; set; }
        public decimal? DiscountRate { get; set; }
        public decimal? DiscountInBaseCurrency { get; set; }
        public string CurrencyTitle_En { get; set; }
        public string CashDlCode { get; set; }
        public decimal? ReceiptAmountInBaseCurrency { get; set; }
        /// <summary>
        /// IsInitial, IsTransfer and RelatedToPartySettlement are nullable, so null is kept apart
        /// from false.
        /// </summary>
        public bool? IsInitial { get; set; }
        public bool? IsTransfer { get; set; }
        public bool? RelatedToPartySettlement { get; set; }
        /// <summary>
        /// The three line lists have no initializer, so they stay null until filled, unlike
        /// ViewModelsItem's stock list, which starts empty.
        /// </summary>
        public List<ViewModelReceiptDraft> ReceiptDraft { get; set; }
        public List<ViewModelReceiptCheque> ReceiptCheque { get; set; }
        public List<ViewModelReceiptPos> ReceiptPos { get; set; }
    }
}
