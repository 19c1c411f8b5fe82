/*
 * Holds one priced line of an insurance policy, tied to a base purchase order item. It has an
 * optional base-currency price and a description of up to 500 characters. The constructor starts
 * PurchaseCostItem as an empty set, so a new line can take cost entries at once.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("POM.InsurancePolicyItem")]
    public class InsurancePolicyItem
    {
        public InsurancePolicyItem()
        {
            this.PurchaseCostItem = new HashSet<PurchaseCostItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InsurancePolicyItemID { get; set; }
        public int InsurancePolicyRef { get; set; }
        /// <summary>
        /// RowNumber is a plain int; nothing here keeps it unique or gapless within a policy.
        /// </summary>
        public int RowNumber { get; set; }
        public int BasePurchaseOrderItemRef { get; set; }
        public decimal Price { get; set; }
        /// <summary>
        /// Nullable while Price is required, so a line can have a price with no base-currency
        /// figure.
        /// </summary>
        public Nullable<decimal> PriceInBaseCurrency { get; set; }
        [StringLength(500)]
        public string Description { get; set; }
        public int Version { get; set; }

        public virtual InsurancePolicy InsurancePolicy { get; set; }
        public virtual PurchaseOrderItem PurchaseOrderItem { get; set; }
        public virtual ICollection<PurchaseCostItem> PurchaseCostItem { get; set; }
    }
}
