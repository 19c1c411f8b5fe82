/*
 * Declares the data shapes for receipts. GenerateReceipt and its three child types form the
 * inbound request, where most fields are nullable. DataModelReceiptHeader and its children form a
 * stored-record shape that repeats those fields with stricter types and adds ids, Version, State,
 * audit fields and Description_En. DataModelReceiptChequeHistory records cheque state rows. Every
 * type is nested inside DataModelReceipt, and the using static directive lets this file name them
 * without that prefix.
 */
using System.ComponentModel.DataAnnotations;
using System.Net.NetworkInformation;
using System.Security.Policy;
using static LorviVan.Model.DTO.DataModelReceipt;
using static System.Net.WebRequestMethods;

namespace LorviVan.Model.DTO
{
    /// <summary>
    /// Has no members besides an empty constructor and only serves as the enclosing scope for the
    /// nested receipt types.
    /// </summary>
    public class DataModelReceipt
    {
        public DataModelReceipt()
        {

        }
        /// <summary>
        /// Every scalar field here is nullable except DlRef, so an omitted property stays null.
        /// DlRef is a plain int and becomes 0 when the client leaves it out.
        /// </summary>
        public class GenerateReceipt : ViewModels.Ixvira.ViewModelsToken
        {
            public int? Type { get; set; }
            public int? AccountSlRef { get; set; }
            public int DlRef { get; set; }
            public int? Number { get; set; }
            public DateTime? Date { get; set; }
            public string? Description { get; set; }
            public decimal? Discount { get; set; }
            public decimal? TotalAmount { get; set; }
            public decimal? Rate { get; set; }
            public int? CashRef { get; set; }
            public decimal? Amount { get; set; }
            public decimal? AmountInBaseCurrency { get; set; }
            public int? VoucherRef { get; set; }
            public decimal? DiscountRate { get; set; }
            public decimal? DiscountInBaseCurrency { get; set; }
            public decimal? TotalAmountInBaseCurrency { get; set; }
            public decimal? ReceiptAmount { get; set; }
            /// <summary>
            /// The three lists have no initializer, so a request without them carries null lists
            /// rather than empty ones. Any loop over them needs a null check first.
            /// </summary>
            public List<GenerateReceiptReceiptDraft>? ReceiptDraft { get; set; }
            public List<GenerateReceiptReceiptPos>? ReceiptPos { get; set; }
            public List<GenerateReceiptCheque>? ReceiptCheque { get; set; }
            /// <summary>
            /// This runs on every construction, before the deserializer sets properties, so a value
            /// sent by the client replaces it. If GetNornevelConfiguration returns null, this stays
            /// null.
            /// </summary>
            public int? CurrencyRef { get; set; } = LorviVan.Extensions.NornevelConfiguration.GetNornevelConfiguration()?.DefaultCurrencyRef;
            /// <summary>
            /// Reads DefaultFiscalYearsRef instead of DefaultCurrencyRef. The configuration getter
            /// is called separately for each of these two initializers on every construction.
            /// </summary>
            public int? FiscalYearRef { get; set; } = LorviVan.Extensions.NornevelConfiguration.GetNornevelConfiguration()?.DefaultFiscalYearsRef;

        }
        /// <summary>
        /// Every field of this draft type is nullable. Its own CurrencyRef has no configuration
        /// default, unlike the header's CurrencyRef.
        /// </summary>
        public class GenerateReceiptReceiptDraft
        {
            public string? Number { get; set; }
            public DateTime? Date { get; set; }
            public decimal? Amount { get; set; }
            public int? BankAccountRef { get; set; }
            public string? Description { get; set; }
            public int? CurrencyRef { get; set; }
            public decimal? Rate { get; set; }
            public decimal? AmountInBaseCurrency { get; set; }
        }
        public class GenerateReceiptReceiptPos
        {
            /// <summary>
            /// PosRef is the only non-nullable field in this type, so an omitted value arrives as
            /// 0.
            /// </summary>
            public int PosRef { get; set; }
            public decimal? Amount { get; set; }
            public int? CurrencyRef { get; set; }
            public decimal? Rate { get; set; }
            public decimal? AmountInBaseCurrency { get; set; }
            public string? TrackingCode { get; set; }
        }
        public class GenerateReceiptCheque
        {
            /// <summary>
            /// Number and AccountNo start as string.Empty, so a cheque sent without them holds ""
            /// rather than null.
            /// </summary>
            public string Number { get; set; } = string.Empty;
            public string? SecondNumber { get; set; }
            public string AccountNo { get; set; } = string.Empty;
            public bool? IsGuarantee { get; set; }
            public decimal? Amount { get; set; }
            public DateTime? Date { get; set; }
            public string? Description { get; set; }
            public int? CashRef { get; set; }
            public int? BankRef { get; set; }
            public string? BranchCode { get; set; }
            public string? BranchTitle { get; set; }
            public int? LocationRef { get; set; }
            public int? CurrencyRef { get; set; }
            public decimal? Rate { get; set; }
            public decimal? AmountInBaseCurrency { get; set; }
            public int? BankBranchRef { get; set; }
            /// <summary>
            /// Like the request's own DlRef, this is a plain int and defaults to 0 when absent.
            /// </summary>
            public int DlRef { get; set; }
            public int? Type { get; set; }
            public int? InitState { get; set; }
            public string? SayadCode { get; set; }
            public string? ChequeOwner { get; set; }

        }
        /// <summary>
        /// Repeats GenerateReceipt's fields, but Type, Number, Date, CurrencyRef, Discount,
        /// TotalAmount, Rate, AmountInBaseCurrency and FiscalYearRef are non-nullable here. Filling
        /// this type from a request therefore needs a value wherever the request holds null. It
        /// adds ReceiptHeaderId, ItemType, State, Version, Guid, Description_En and creator and
        /// modifier fields.
        /// </summary>
        public class DataModelReceiptHeader
        {
            public int ReceiptHeaderId { get; set; }
            public int Type { get; set; }
            public int? AccountSlRef { get; set; }
            public int DlRef { get; set; }
            public int Number { get; set; }
            /// <summary>
            /// Because this DateTime is not nullable, an unset value is default(DateTime) rather
            /// than null.
            /// </summary>
            public DateTime Date { get; set; }
            public int CurrencyRef { get; set; }
            public string? Description { get; set; }
            public string? Description_En { get; set; }
            public decimal Discount { get; set; }
            public decimal TotalAmount { get; set; }
            public int ItemType { get; set; }
            public int State { get; set; }
            public string? CreatorForm { get; set; }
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
            public string? Guid { get; set; }
            public decimal? ReceiptAmount { get; set; }
            /// <summary>
            /// The child lists use the DataModel counterparts of the request's child types.
            /// ReceiptCheque holds DataModelCheque items.
            /// </summary>
            public List<DataModelReceiptDraft>? ReceiptDraft { get; set; }
            public List<DataModelReceiptPos>? ReceiptPos { get; set; }
            public List<DataModelCheque>? ReceiptCheque { get; set; }
        }
        public class DataModelReceiptDraft
        {
            public int ReceiptDraftId { get; set; }
            public string? Number { get; set; }
            public DateTime? Date { get; set; }
            public decimal? Amount { get; set; }
            public int? BankAccountRef { get; set; }
            public string? Description { get; set; }
            public string? Description_En { get; set; }
            public int Version { get; set; }
            /// <summary>
            /// ReceiptHeaderRef, HeaderNumber and HeaderDate appear in the draft, POS and cheque
            /// models. Their types match the header's ReceiptHeaderId, Number and Date.
            /// </summary>
            public int ReceiptHeaderRef { get; set; }
            public int HeaderNumber { get; set; }
            public DateTime HeaderDate { get; set; }
            public int CurrencyRef { get; set; }
            public decimal Rate { get; set; }
            public decimal AmountInBaseCurrency { get; set; }
        }
        public class DataModelReceiptPos
        {
            public int ReceiptPosId { get; set; }
            public int PosRef { get; set; }
            /// <summary>
            /// Amount is a non-nullable decimal here but nullable in GenerateReceiptReceiptPos, so
            /// a missing request amount needs a chosen value when mapped.
            /// </summary>
            public decimal Amount { get; set; }
            public int State { get; set; }
            public int Version { get; set; }
            public int ReceiptHeaderRef { get; set; }
            public int HeaderNumber { get; set; }
            public DateTime HeaderDate { get; set; }
            public int CurrencyRef { get; set; }
            public decimal Rate { get; set; }
            public decimal AmountInBaseCurrency { get; set; }
            public string? TrackingCode { get; set; }
        }
        public class DataModelCheque
        {
            public int ReceiptChequeId { get; set; }
            public string Number { get; set; } = string.Empty;
            public string? SecondNumber { get; set; }
            public string AccountNo { get; set; } = string.Empty;
            /// <summary>
            /// IsGuarantee is bool and Type is int here, while both are nullable in
            /// GenerateReceiptCheque.
            /// </summary>
            public bool IsGuarantee { get; set; }
            public decimal Amount { get; set; }
            public DateTime? Date { get; set; }
            public string? Description { get; set; }
            public string? Description_En { get; set; }
            public int Version { get; set; }
            public int State { get; set; }
            public int? CashRef { get; set; }
            public int ReceiptHeaderRef { get; set; }
            public int? BankRef { get; set; }
            public string? BranchCode { get; set; }
            public string? BranchTitle { get; set; }
            public int? LocationRef { get; set; }
            public int HeaderNumber { get; set; }
            public DateTime HeaderDate { get; set; }
            public int CurrencyRef { get; set; }
            public decimal Rate { get; set; }
            public decimal AmountInBaseCurrency { get; set; }
            public int? BankBranchRef { get; set; }
            public int DlRef { get; set; }
            public int Type { get; set; }
            public int? InitState { get; set; }
            public string? SayadCode { get; set; }
            public string? ChequeOwner { get; set; }
        }
        /// <summary>
        /// ReceiptChequeRef is the only non-nullable reference here; the other Ref fields may be
        /// null. ReceiptChequeHistoryRef shares the int type of ReceiptChequeHistoryId.
        /// </summary>
        public class DataModelReceiptChequeHistory
        {
            public int ReceiptChequeHistoryId { get; set; }
            public int State { get; set; }
            public int Type { get; set; }
            public DateTime Date { get; set; }
            public int? ReceiptChequeHistoryRef { get; set; }
            public int ReceiptChequeRef { get; set; }
            public int? ReceiptChequeBankingItemRef { get; set; }
            public int? PaymentChequeOtherRef { get; set; }
            public int? RefundChequeItemRef { get; set; }
        }
    }
}
