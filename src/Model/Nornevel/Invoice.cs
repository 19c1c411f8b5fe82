/*
 * Maps one row of the SLS.Invoice table to an Entity Framework entity. Scalar properties hold the
 * invoice's header data, and virtual navigation properties link it to single related entities and
 * to collections of child rows. Money values are kept both in the invoice currency and in base
 * currency, with Rate stored beside them. The class computes nothing itself: callers set every
 * value, except NetPrice, which the database supplies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.Invoice")]
    public class Invoice
    {
        /// <summary>
        /// Every collection starts as an empty HashSet, so children can be added to a freshly
        /// constructed invoice without a null check. Assigning a new collection to a property
        /// replaces the set created here.
        /// </summary>
        public Invoice()
        {
            this.ColdDistributionInvoice = new HashSet<ColdDistributionInvoice>();
            this.DebtCollectionListInvoice = new HashSet<DebtCollectionListInvoice>();
            this.HotDistributionSaleDocument = new HashSet<HotDistributionSaleDocument>();
            this.BillItem = new HashSet<BillItem>();
            this.MarketingDisketteItem = new HashSet<MarketingDisketteItem>();
            this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
            this.VatItem = new HashSet<VatItem>();
            this.CommissionCalculationItem = new HashSet<CommissionCalculationItem>();
            this.InvoiceBroker = new HashSet<InvoiceBroker>();
            this.InvoiceCommissionBroker = new HashSet<InvoiceCommissionBroker>();
            this.InvoiceItem = new HashSet<InvoiceItem>();
            this.InvoiceReceiptChequeInfo = new HashSet<InvoiceReceiptChequeInfo>();
            this.InvoiceReceiptInfo = new HashSet<InvoiceReceiptInfo>();
        }

        /// <summary>
        /// The database does not generate this key, so the caller must assign InvoiceId before
        /// inserting. If it is left unset, the row is sent with 0.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InvoiceId { get; set; }
        public Nullable<int> QuotationRef { get; set; }
        public int CustomerPartyRef { get; set; }
        public string CustomerPartyCode { get; set; }
        /// <summary>
        /// Required also rejects an empty string, and StringLength rejects more than 255
        /// characters. A customer name of "" or of 256 characters fails validation when the context
        /// validates the entity on save.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CustomerRealName { get; set; }
        /// <summary>
        /// This column has the same rules as CustomerRealName, so both names must be supplied for
        /// an invoice to be saved.
        /// </summary>
        [Required]
        [StringLength(255)]
        public string CustomerRealName_En { get; set; }
        public int SaleTypeRef { get; set; }
        public Nullable<int> PartyAddressRef { get; set; }
        public int Number { get; set; }
        public string Description { get; set; }
        public System.DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        public int SLRef { get; set; }
        public int DeliveryLocationRef { get; set; }
        public int State { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Each amount comes as a pair, one in the invoice currency and one in base currency.
        /// Nothing in this class derives one from the other or from Rate, so whoever sets one value
        /// must set the other too.
        /// </summary>
        public decimal PriceInBaseCurrency { get; set; }
        /// <summary>
        /// These are nullable, so a missing discount, addition, tax or duty is stored as NULL
        /// rather than 0. Code that sums them has to treat null separately.
        /// </summary>
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        public decimal NetPriceInBaseCurrency { get; set; }
        public decimal Rate { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public int SettlementType { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public System.DateTime TaxPayerBillIssueDateTime { get; set; }
        public int FiscalYearRef { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        public Nullable<bool> BaseOnInventoryDelivery { get; set; }
        /// <summary>
        /// The limit of 36 matches a GUID written in its usual hyphenated text form.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        public Nullable<int> OrderRef { get; set; }
        [StringLength(255)]
        public string Agreements { get; set; }
        public string AgreementRef { get; set; }
        public bool ShouldControlCustomerCredit { get; set; }
        /// <summary>
        /// The addition factors are non-nullable decimals, so an invoice that sets none of them
        /// saves 0 for each.
        /// </summary>
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }

        /// <summary>
        /// Computed means Entity Framework never writes this column. It reads the value back after
        /// inserts and updates, so a value assigned in code is overwritten by the stored result.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }

        /// <summary>
        /// The navigation properties are virtual so Entity Framework can override them in proxy
        /// types for lazy loading and change tracking.
        /// </summary>
        public virtual Account Account { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<ColdDistributionInvoice> ColdDistributionInvoice { get; set; }
        public virtual ICollection<DebtCollectionListInvoice> DebtCollectionListInvoice { get; set; }
        public virtual ICollection<HotDistributionSaleDocument> HotDistributionSaleDocument { get; set; }
        public virtual Order Order { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual DeliveryLocation DeliveryLocation { get; set; }
        public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem { get; set; }
        public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
        public virtual Party Party { get; set; }
        public virtual PartyAddress PartyAddress { get; set; }
        public virtual ICollection<VatItem> VatItem { get; set; }
        public virtual ICollection<CommissionCalculationItem> CommissionCalculationItem { get; set; }
        public virtual ICollection<InvoiceBroker> InvoiceBroker { get; set; }
        public virtual ICollection<InvoiceCommissionBroker> InvoiceCommissionBroker { get; set; }
        public virtual ICollection<InvoiceItem> InvoiceItem { get; set; }
        public virtual ICollection<InvoiceReceiptChequeInfo> InvoiceReceiptChequeInfo { get; set; }
        public virtual ICollection<InvoiceReceiptInfo> InvoiceReceiptInfo { get; set; }
        public virtual Quotation Quotation { get; set; }
        public virtual SaleType SaleType { get; set; }
    }
}
