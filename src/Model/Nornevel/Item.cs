/*
 * Maps an INV.Item row, the master record for an item, with codes, titles, units, tracing flags,
 * tax and duty rates, stock and group references, and audit columns. It derives from
 * ViewModelsToken, so it can be passed wherever that type is expected. The constructor starts its
 * price-note and stock-summary collections empty. The database produces SaleUnitRef rather than EF
 * writing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.Item")]
    public class Item : ViewModelsToken
    {
        public Item()
        {
            // Both collections start as empty sets, so items created in code can be given price
            // notes or stock summaries without a null check.
            this.PriceNoteItem = new HashSet<PriceNoteItem>();
            this.ItemStockSummary = new HashSet<ItemStockSummary>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemID { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Code, Title and Title_En are Required, so validation rejects null, empty or
        /// whitespace-only values, as well as anything over 250 characters.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string Code { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        [StringLength(250)]
        public string BarCode { get; set; }
        public Nullable<int> UnitRef { get; set; }
        public Nullable<int> SecondaryUnitRef { get; set; }
        /// <summary>
        /// Computed, so EF leaves this column out of inserts and updates and refreshes it from the
        /// database after saving; a value set in code is not stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<int> SaleUnitRef { get; set; }
        public bool IsUnitRatioConstant { get; set; }
        /// <summary>
        /// The ratio and the minimum and maximum amounts use double, unlike the decimal rates and
        /// quantities elsewhere, so they are subject to binary floating-point rounding.
        /// </summary>
        public Nullable<double> UnitsRatio { get; set; }
        public Nullable<double> MinimumAmount { get; set; }
        public Nullable<double> MaximumAmount { get; set; }
        public bool CanHaveTracing { get; set; }
        public Nullable<int> TracingCategoryRef { get; set; }
        public bool IsPricingBasedOnTracing { get; set; }
        public bool TaxExempt { get; set; }
        public bool TaxExemptPurchase { get; set; }
        public bool Sellable { get; set; }
        public Nullable<int> DefaultStockRef { get; set; }
        public Nullable<int> PurchaseGroupRef { get; set; }
        public Nullable<int> SaleGroupRef { get; set; }
        public Nullable<int> CompoundBarcodeRef { get; set; }
        public Nullable<int> ItemCategoryRef { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public bool IsActive { get; set; }
        public Nullable<int> AccountSLRef { get; set; }
        public decimal TaxRate { get; set; }
        public decimal DutyRate { get; set; }
        public Nullable<int> CodingGroupRef { get; set; }
        public bool SerialTracking { get; set; }
        public Nullable<decimal> Weight { get; set; }
        public Nullable<decimal> Volume { get; set; }
        [StringLength(250)]
        public string IranCode { get; set; }
        public string Note { get; set; }
    
        public virtual ICollection<PriceNoteItem> PriceNoteItem { get; set; }
        public virtual ICollection<ItemStockSummary> ItemStockSummary { get; set; }
    }
}
