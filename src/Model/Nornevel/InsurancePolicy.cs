/*
 * Describes an insurance policy for a purchase order in POM.InsurancePolicy. It records the
 * agency, cover type, number, date and validity, the currency and rate, optional customs and
 * transport locations, and totals for price, net price, tax and duty. Each total has a nullable
 * InBaseCurrency twin that this class does not derive from CurrencyRate, so those values are
 * stored as given or left null. The constructor gives the four child collections empty sets, and
 * InsurancePolicyItem rows point back here through InsurancePolicyRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("POM.InsurancePolicy")]
    public class InsurancePolicy
    {
        /// <summary>
        /// Starting each collection as an empty HashSet lets a caller Add children to a new policy
        /// without a null check.
        /// </summary>
        public InsurancePolicy()
        {
            this.BillItem = new HashSet<BillItem>();
            this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
            this.VatItem = new HashSet<VatItem>();
            this.InsurancePolicyItem = new HashSet<InsurancePolicyItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InsurancePolicyID { get; set; }
        public int PurchaseOrderRef { get; set; }
        public int AgencyDLRef { get; set; }
        public int CoverType { get; set; }
        /// <summary>
        /// SLAccountRef, InputCustomsRef, the two transport refs, VoucherRef and PaymentHeaderRef
        /// are nullable, so a policy can be saved without any of those links.
        /// </summary>
        public Nullable<int> SLAccountRef { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        public Nullable<System.DateTime> ValidityDate { get; set; }
        public int CurrencyRef { get; set; }
        public decimal CurrencyRate { get; set; }
        [StringLength(4000)]
        public string Description { get; set; }
        public Nullable<int> InputCustomsRef { get; set; }
        public Nullable<int> TransportSourceRef { get; set; }
        public Nullable<int> TransportDestinationRef { get; set; }
        /// <summary>
        /// TotalPrice and TotalNetPrice are required decimals, while tax, duty and every
        /// InBaseCurrency total are nullable, so null there is different from zero.
        /// </summary>
        public decimal TotalPrice { get; set; }
        public Nullable<decimal> TotalPriceInBaseCurrency { get; set; }
        public decimal TotalNetPrice { get; set; }
        public Nullable<decimal> TotalNetPriceInBaseCurrency { get; set; }
        public Nullable<decimal> TotalTax { get; set; }
        public Nullable<decimal> TotalTaxInBaseCurrency { get; set; }
        public Nullable<decimal> TotalDuty { get; set; }
        public Nullable<decimal> TotalDutyInBaseCurrency { get; set; }
        public int AllotmentType { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        public Nullable<int> PaymentHeaderRef { get; set; }
        public int FiscalYearRef { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual DL DL { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<BillItem> BillItem { get; set; }
        public virtual Currency Currency { get; set; }
        /// <summary>
        /// Two Location navigations sit beside the two transport refs, but their names do not say
        /// which is source and which is destination.
        /// </summary>
        public virtual Location Location { get; set; }
        public virtual Location Location1 { get; set; }
        public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
        public virtual ICollection<VatItem> VatItem { get; set; }
        public virtual Customs Customs { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ICollection<InsurancePolicyItem> InsurancePolicyItem { get; set; }
    }
}
