/*
 * Entity for POM.PurchaseCostItem: it ties a cost to one purchase invoice item through
 * PurchaseCostRef and PurchaseInvoiceItemRef. It holds that item's net price and cost totals, most
 * of them paired as an amount and its InBaseCurrency counterpart.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.PurchaseCostItem")]
    public class PurchaseCostItem
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseCostItemID { get; set; }

        public int PurchaseCostRef { get; set; }

        public int PurchaseInvoiceItemRef { get; set; }

        /// <summary>
        /// Commercial order item and insurance policy item links are optional; null leaves the
        /// matching navigation empty.
        /// </summary>
        public Nullable<int> CommercialOrderItemRef { get; set; }

        public Nullable<int> InsurancePolicyItemRef { get; set; }

        public decimal PurchaseInvoiceItemNetPriceInBaseCurrency { get; set; }

        public decimal TotalCommercialOrder { get; set; }

        public decimal TotalCommercialOrderInBaseCurrency { get; set; }

        public decimal TotalInsurancePolicy { get; set; }

        public decimal TotalInsurancePolicyInBaseCurrency { get; set; }

        public decimal TotalBillOfLoading { get; set; }

        public decimal TotalBillOfLoadingInBaseCurrency { get; set; }

        public decimal TotalCustomsClearance { get; set; }

        public decimal TotalCustomsClearanceInBaseCurrency { get; set; }

        public decimal TotalOtherCostsInBaseCurrency { get; set; }

        /// <summary>
        /// Nullable, unlike the other stored amounts here, so a row can be saved before any value
        /// is assigned to it.
        /// </summary>
        public Nullable<decimal> AllotmenedAmountInBaseCurrency { get; set; }

        /// <summary>
        /// Computed by the database: EF leaves it out of inserts and updates and reads it back
        /// after saving, so a value set here is not stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> NetPriceInBaseCurrency { get; set; }

        public decimal FinalFeeInBaseCurrency { get; set; }

        [StringLength(500)]
        public string Description { get; set; }

        public int Version { get; set; }

        public virtual CommercialOrderItem CommercialOrderItem { get; set; }

        public virtual InsurancePolicyItem InsurancePolicyItem { get; set; }

        public virtual PurchaseCost PurchaseCost { get; set; }

        public virtual PurchaseInvoiceItem PurchaseInvoiceItem { get; set; }
    }
}
