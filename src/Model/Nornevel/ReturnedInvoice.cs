/*
 * Maps a returned sales invoice header in SLS.ReturnedInvoice for a customer party and sale type,
 * with its amounts in both invoice and base currency. It links the header to many dependent
 * records: distribution, debt collection, bills, VAT, commission and its own lines. The
 * constructor gives every collection an empty HashSet, so a new header can take child rows at
 * once. The sets use the entities' default reference equality, so adding the same instance twice
 * keeps one entry, while two distinct objects for the same row both stay.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ReturnedInvoice")]
    public class ReturnedInvoice
    {
        public ReturnedInvoice()
        {
            this.ColdDistributionReturnedInvoice = new HashSet<ColdDistributionReturnedInvoice>();
            this.DebtCollectionListInvoice = new HashSet<DebtCollectionListInvoice>();
            this.HotDistributionInventoryDelivery = new HashSet<HotDistributionInventoryDelivery>();
            this.HotDistributionSaleDocument = new HashSet<HotDistributionSaleDocument>();
            this.BillItem = new HashSet<BillItem>();
            this.MarketingDisketteItem = new HashSet<MarketingDisketteItem>();
            this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
            this.VatItem = new HashSet<VatItem>();
            this.CommissionCalculationItem = new HashSet<CommissionCalculationItem>();
            this.ReturnedInvoiceBroker = new HashSet<ReturnedInvoiceBroker>();
            this.ReturnedInvoiceCommissionBroker = new HashSet<ReturnedInvoiceCommissionBroker>();
            this.ReturnedInvoiceItem = new HashSet<ReturnedInvoiceItem>();
        }
    
        /// <summary>
        /// ReturnedInvoiceId is not generated by the database; the caller must supply a unique
        /// value before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnedInvoiceId { get; set; }
        public Nullable<int> QuotationRef { get; set; }
        public int CustomerPartyRef { get; set; }
        public int SaleTypeRef { get; set; }
        public Nullable<int> PartyAddressRef { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        public int SLRef { get; set; }
        /// <summary>
        /// Price, PriceInBaseCurrency and NetPriceInBaseCurrency are required here, while discount,
        /// addition, tax and duty are nullable, so a header with no discount can store null rather
        /// than 0.
        /// </summary>
        public decimal Price { get; set; }
        public decimal PriceInBaseCurrency { get; set; }
        public Nullable<decimal> Discount { get; set; }
        public Nullable<decimal> DiscountInBaseCurrency { get; set; }
        public Nullable<decimal> Addition { get; set; }
        public Nullable<decimal> AdditionInBaseCurrency { get; set; }
        public Nullable<decimal> Tax { get; set; }
        public Nullable<decimal> TaxInBaseCurrency { get; set; }
        public Nullable<decimal> Duty { get; set; }
        public Nullable<decimal> DutyInBaseCurrency { get; set; }
        public decimal NetPriceInBaseCurrency { get; set; }
        /// <summary>
        /// Rate is stored next to both sides of each amount pair, but nothing in this class applies
        /// it; the caller keeps the pairs consistent.
        /// </summary>
        public decimal Rate { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        /// <summary>
        /// FiscalYearRef is required, while VoucherRef and PaymentHeaderRef are nullable, so a
        /// header can be saved without a voucher or payment header linked to it.
        /// </summary>
        public int FiscalYearRef { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        public Nullable<int> PaymentHeaderRef { get; set; }
        /// <summary>
        /// Up to 36 characters, the length of a hyphenated GUID string.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        [StringLength(255)]
        public string CustomerRealName { get; set; }
        [StringLength(255)]
        public string CustomerRealName_En { get; set; }
        /// <summary>
        /// This is only a stored flag; no credit check runs in this class, so the code that reads
        /// the header decides what the flag does.
        /// </summary>
        public bool ShouldControlCustomerCredit { get; set; }
        public decimal AdditionFactor_VatEffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal AdditionFactor_VatIneffective { get; set; }
        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }
        /// <summary>
        /// Computed in the database: the value is not written on save and is refreshed from the
        /// database afterwards.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPrice { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<ColdDistributionReturnedInvoice> ColdDistributionReturnedInvoice { get; set; }
        public virtual ICollection<DebtCollectionListInvoice> DebtCollectionListInvoice { get; set; }
        public virtual ICollection<HotDistributionInventoryDelivery> HotDistributionInventoryDelivery { get; set; }
        public virtual ICollection<HotDistributionSaleDocument> HotDistributionSaleDocument { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem { get; set; }
        public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
        public virtual Party Party { get; set; }
        public virtual PartyAddress PartyAddress { get; set; }
        public virtual ICollection<VatItem> VatItem { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ICollection<CommissionCalculationItem> CommissionCalculationItem { get; set; }
        public virtual Quotation Quotation { get; set; }
        public virtual ICollection<ReturnedInvoiceBroker> ReturnedInvoiceBroker { get; set; }
        public virtual ICollection<ReturnedInvoiceCommissionBroker> ReturnedInvoiceCommissionBroker { get; set; }
        public virtual ICollection<ReturnedInvoiceItem> ReturnedInvoiceItem { get; set; }
        public virtual SaleType SaleType { get; set; }
    }
}
