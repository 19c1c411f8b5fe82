/*
 * Maps GNR.Currency, a currency with bilingual titles, an exchange unit, a precision count with
 * bilingual precision names, and a Version number. Almost every financial document type in the
 * model refers to it. Each of those types appears here as an inverse collection holding the rows
 * that point at this currency. The constructor gives every collection an empty set, so a new
 * currency never exposes a null collection.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.Currency")]
    public class Currency
    {
        /// <summary>
        /// Thirty-six sets are created here, one for each collection declared below. A collection
        /// property added further down needs a matching line here, or it starts as null.
        /// </summary>
        public Currency()
        {
            VoucherItem = new HashSet<VoucherItem>();
            AcquisitionReceipt = new HashSet<AcquisitionReceipt>();
            Sale = new HashSet<Sale>();
            CustomerReceiptInfo = new HashSet<CustomerReceiptInfo>();
            DebtCollectionList = new HashSet<DebtCollectionList>();
            Order = new HashSet<Order>();
            ReturnOrder = new HashSet<ReturnOrder>();
            BankAccount = new HashSet<BankAccount>();
            BillOfLoading = new HashSet<BillOfLoading>();
            Cash = new HashSet<Cash>();
            CurrencyExchangeRate = new HashSet<CurrencyExchangeRate>();
            DebitCreditNote = new HashSet<DebitCreditNote>();
            InsurancePolicy = new HashSet<InsurancePolicy>();
            InventoryPurchaseInvoice = new HashSet<InventoryPurchaseInvoice>();
            InventoryReceiptItem = new HashSet<InventoryReceiptItem>();
            MarketingDisketteCurrencyMapper = new HashSet<MarketingDisketteCurrencyMapper>();
            PartyAccountSettlement = new HashSet<PartyAccountSettlement>();
            PaymentCheque = new HashSet<PaymentCheque>();
            PaymentDraft = new HashSet<PaymentDraft>();
            PaymentHeader = new HashSet<PaymentHeader>();
            Performa = new HashSet<Performa>();
            Pos = new HashSet<Pos>();
            PriceNoteItem = new HashSet<PriceNoteItem>();
            PurchaseInvoice = new HashSet<PurchaseInvoice>();
            PurchaseOrder = new HashSet<PurchaseOrder>();
            Quotation = new HashSet<Quotation>();
            ReceiptCheque = new HashSet<ReceiptCheque>();
            ReceiptDraft = new HashSet<ReceiptDraft>();
            ReceiptPos = new HashSet<ReceiptPos>();
            ReceiptHeader = new HashSet<ReceiptHeader>();
            RefundCheque = new HashSet<RefundCheque>();
            ReturnedInvoice = new HashSet<ReturnedInvoice>();
            Shred = new HashSet<Shred>();
            AdditionFactor = new HashSet<AdditionFactor>();
            Discount = new HashSet<Discount>();
            Invoice = new HashSet<Invoice>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CurrencyID { get; set; }

        /// <summary>
        /// Required rejects null and, by default, empty strings during validation. Both titles are
        /// capped at 40 characters.
        /// </summary>
        [Required]
        [StringLength(40)]
        public string Title { get; set; }

        [Required]
        [StringLength(40)]

        public string Title_En { get; set; }

        /// <summary>
        /// A plain integer stored with the currency; the dated rates themselves are kept as
        /// CurrencyExchangeRate rows, reached through the collection below.
        /// </summary>
        public int ExchangeUnit { get; set; }

        /// <summary>
        /// An integer count paired with the optional PrecisionName fields; nothing in this class
        /// enforces a range for it.
        /// </summary>
        public int PrecisionCount { get; set; }

        [StringLength(40)]
        public string PrecisionName { get; set; }

        [StringLength(40)]
        public string PrecisionName_En { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// Each collection from here on holds rows of its type that refer to this currency; none of
        /// them is a column of GNR.Currency itself.
        /// </summary>
        public virtual ICollection<VoucherItem> VoucherItem { get; set; }

        public virtual ICollection<AcquisitionReceipt> AcquisitionReceipt { get; set; }

        public virtual ICollection<Sale> Sale { get; set; }

        public virtual ICollection<CustomerReceiptInfo> CustomerReceiptInfo { get; set; }

        public virtual ICollection<DebtCollectionList> DebtCollectionList { get; set; }

        public virtual ICollection<Order> Order { get; set; }

        public virtual ICollection<ReturnOrder> ReturnOrder { get; set; }

        public virtual ICollection<BankAccount> BankAccount { get; set; }

        public virtual ICollection<BillOfLoading> BillOfLoading { get; set; }

        public virtual ICollection<Cash> Cash { get; set; }

        /// <summary>
        /// Holds the dated rates for this currency, each row carrying an EffectiveDate and an
        /// ExchangeRate.
        /// </summary>
        public virtual ICollection<CurrencyExchangeRate> CurrencyExchangeRate { get; set; }

        public virtual ICollection<DebitCreditNote> DebitCreditNote { get; set; }

        public virtual ICollection<InsurancePolicy> InsurancePolicy { get; set; }

        public virtual ICollection<InventoryPurchaseInvoice> InventoryPurchaseInvoice { get; set; }

        public virtual ICollection<InventoryReceiptItem> InventoryReceiptItem { get; set; }

        public virtual ICollection<MarketingDisketteCurrencyMapper> MarketingDisketteCurrencyMapper { get; set; }

        public virtual ICollection<PartyAccountSettlement> PartyAccountSettlement { get; set; }

        /// <summary>
        /// Payment, receipt and refund documents have separate collections by type, so finding
        /// every cheque that touches a currency means reading PaymentCheque, ReceiptCheque and
        /// RefundCheque.
        /// </summary>
        public virtual ICollection<PaymentCheque> PaymentCheque { get; set; }

        public virtual ICollection<PaymentDraft> PaymentDraft { get; set; }

        public virtual ICollection<PaymentHeader> PaymentHeader { get; set; }

        public virtual ICollection<Performa> Performa { get; set; }

        public virtual ICollection<Pos> Pos { get; set; }

        public virtual ICollection<PriceNoteItem> PriceNoteItem { get; set; }

        public virtual ICollection<PurchaseInvoice> PurchaseInvoice { get; set; }

        public virtual ICollection<PurchaseOrder> PurchaseOrder { get; set; }

        public virtual ICollection<Quotation> Quotation { get; set; }

        public virtual ICollection<ReceiptCheque> ReceiptCheque { get; set; }

        public virtual ICollection<ReceiptDraft> ReceiptDraft { get; set; }

        public virtual ICollection<ReceiptPos> ReceiptPos { get; set; }

        public virtual ICollection<ReceiptHeader> ReceiptHeader { get; set; }

        public virtual ICollection<RefundCheque> RefundCheque { get; set; }

        public virtual ICollection<ReturnedInvoice> ReturnedInvoice { get; set; }

        public virtual ICollection<Shred> Shred { get; set; }

        /// <summary>
        /// AdditionFactor, Discount and Invoice close the list. Like the rest, they are virtual, so
        /// Entity Framework can override them, for example to load related rows on first access.
        /// </summary>
        public virtual ICollection<AdditionFactor> AdditionFactor { get; set; }

        public virtual ICollection<Discount> Discount { get; set; }

        public virtual ICollection<Invoice> Invoice { get; set; }
    }
}
