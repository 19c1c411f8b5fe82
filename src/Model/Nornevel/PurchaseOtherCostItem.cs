/*
 * Entity for POM.PurchaseOtherCostItem, a numbered extra cost line of a purchase cost; it has no
 * collections, so it needs no constructor.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.PurchaseOtherCostItem")]
    public class PurchaseOtherCostItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseOtherCostItemID { get; set; }

        public int RowNumber { get; set; }

        public int PurchaseCostRef { get; set; }

        public int ServiceInventoryPurchaseInvoiceItemRef { get; set; }

        /// <summary>
        /// Nullable, so the cost line may have no account, while the service invoice item reference
        /// above is a required int.
        /// </summary>
        public Nullable<int> CostServiceAccountSLRef { get; set; }

        public decimal AmountInBaseCurrency { get; set; }

        public decimal EffectiveAmountInBaseCurrency { get; set; }

        public int AllotmentType { get; set; }

        public int Version { get; set; }

        public virtual Account Account { get; set; }

        public virtual InventoryPurchaseInvoiceItem InventoryPurchaseInvoiceItem { get; set; }

        public virtual PurchaseCost PurchaseCost { get; set; }

    }
}
