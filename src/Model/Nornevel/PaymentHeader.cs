/*
 * Maps a row of RPA.PaymentHeader, the parent record of a payment. It holds a type, number, date,
 * currency and rate, amounts in both document and base currency, audit fields and a state. Twenty
 * other entity sets point back to it, and the constructor gives each one an empty set, so a new
 * header can collect drafts, cheques, invoices and the rest before it is saved. Optional links
 * reach an account, a Cash record, a receipt header and a voucher.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PaymentHeader")]
    public class PaymentHeader
    {
        public PaymentHeader()
        {
            this.ContractPreReceiptItem = new HashSet<ContractPreReceiptItem>();
            this.Guarantee = new HashSet<Guarantee>();
            this.GuaranteeOperation = new HashSet<GuaranteeOperation>();
            this.Settlement = new HashSet<Settlement>();
            this.StatusOnAccountItem = new HashSet<StatusOnAccountItem>();
            this.BillItem = new HashSet<BillItem>();
            this.ShredItem = new HashSet<ShredItem>();
            this.InventoryPurchaseInvoice = new HashSet<InventoryPurchaseInvoice>();
            this.InventoryReceipt = new HashSet<InventoryReceipt>();
            this.BillOfLoading = new HashSet<BillOfLoading>();
            this.CommercialOrder = new HashSet<CommercialOrder>();
            this.CustomsClearance = new HashSet<CustomsClearance>();
            this.InsurancePolicy = new HashSet<InsurancePolicy>();
            this.PurchaseInvoice = new HashSet<PurchaseInvoice>();
            this.PaymentCheque = new HashSet<PaymentCheque>();
            this.PaymentChequeOther = new HashSet<PaymentChequeOther>();
            this.PaymentDraft = new HashSet<PaymentDraft>();
            this.Quotation = new HashSet<Quotation>();
            this.RefundCheque = new HashSet<RefundCheque>();
            this.ReturnedInvoice = new HashSet<ReturnedInvoice>();
        }
    
        /// <summary>
        /// Keys come from the application, not the database, so each new header needs an id set
        /// before SaveChanges.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PaymentHeaderId { get; set; }
        public int Type { get; set; }
        public Nullable<int> AccountSlRef { get; set; }
        public int DlRef { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        /// <summary>
        /// Required rejects null and, for strings by default, an empty value, so every header needs
        /// a description of at most 4000 characters.
        /// </summary>
        [Required]
        [StringLength(4000)]
        public string Description { get; set; }
        [StringLength(4000)]
        public string Description_En { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> TotalAmount { get; set; }
        public int ItemType { get; set; }
        public int State { get; set; }
        /// <summary>
        /// CreatorForm is required and capped at 50 characters, so a null, empty or longer value
        /// fails validation.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string CreatorForm { get; set; }
        /// <summary>
        /// The audit columns are nullable here, so a header can be stored without creator or
        /// modification data.
        /// </summary>
        public Nullable<int> Creator { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> LastModifier { get; set; }
        public Nullable<System.DateTime> LastModificationDate { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Rate and AmountInBaseCurrency are non-nullable while Amount is nullable. No member of
        /// this class computes the base-currency value from Amount and Rate.
        /// </summary>
        public decimal Rate { get; set; }
        public Nullable<int> CashRef { get; set; }
        public Nullable<decimal> Amount { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        public Nullable<int> ReceiptHeaderRef { get; set; }
        public int FiscalYearRef { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        public Nullable<decimal> DiscountRate { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> TotalAmountInBaseCurrency { get; set; }
        public Nullable<int> BankFeeSlRef { get; set; }
        /// <summary>
        /// Computed tells EF that the database supplies this value. It is left out of inserts and
        /// updates and read back after saving, so a value set in code is not stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> PaymentAmount { get; set; }
    
        /// <summary>
        /// Account and Account1 both target the Account type, and their names alone do not tie
        /// either one to a particular Ref column.
        /// </summary>
        public virtual Account Account { get; set; }
        public virtual Account Account1 { get; set; }
        public virtual DL DL { get; set; }
        public virtual ICollection<ContractPreReceiptItem> ContractPreReceiptItem { get; set; }
        public virtual ICollection<Guarantee> Guarantee { get; set; }
        public virtual ICollection<GuaranteeOperation> GuaranteeOperation { get; set; }
        public virtual ICollection<Settlement> Settlement { get; set; }
        public virtual ICollection<StatusOnAccountItem> StatusOnAccountItem { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<ShredItem> ShredItem { get; set; }
        public virtual ICollection<InventoryPurchaseInvoice> InventoryPurchaseInvoice { get; set; }
        public virtual ICollection<InventoryReceipt> InventoryReceipt { get; set; }
        public virtual ICollection<BillOfLoading> BillOfLoading { get; set; }
        public virtual ICollection<CommercialOrder> CommercialOrder { get; set; }
        public virtual ICollection<CustomsClearance> CustomsClearance { get; set; }
        public virtual ICollection<InsurancePolicy> InsurancePolicy { get; set; }
        public virtual ICollection<PurchaseInvoice> PurchaseInvoice { get; set; }
        public virtual Cash Cash { get; set; }
        public virtual ICollection<PaymentCheque> PaymentCheque { get; set; }
        public virtual ICollection<PaymentChequeOther> PaymentChequeOther { get; set; }
        public virtual ICollection<PaymentDraft> PaymentDraft { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
        public virtual ICollection<Quotation> Quotation { get; set; }
        public virtual ICollection<RefundCheque> RefundCheque { get; set; }
        public virtual ICollection<ReturnedInvoice> ReturnedInvoice { get; set; }
    }
}
