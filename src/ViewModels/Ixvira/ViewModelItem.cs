/*
 * Data shapes for an item and its pricing and stock details, as carried between request and
 * response with no logic of their own. ViewItem holds the item record, and ViewPriceNoteItem and
 * ViewItemStockSummary hold the rows attached to it. The wrapper classes group these together, and
 * ViewModelPriceNoteItemNew carries one new price entry.
 */
using LorviVan.Model.Nornevel;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Pairs one item with its price-note rows; ViewModelUpdateItem below adds stock summaries to
    /// the same pair.
    /// </summary>
    public class ViewModelItem : ViewModelsToken
    {
        public ViewItem Item { get; set; }
        public List<ViewPriceNoteItem> PriceNoteItem { get; set; }
    }
    public class ViewModelUpdateItem : ViewModelsToken
    {
        public ViewItem Item { get; set; }
        public List<ViewPriceNoteItem> PriceNoteItem { get; set; }
        public List<ViewItemStockSummary> ItemStockSummary { get; set; }
    }
    /// <summary>
    /// Most reference fields are nullable ints, while UnitRef is a required int.
    /// </summary>
    public class ViewItem : ViewModelsToken
    {
        public int ItemID { get; set; }
        public int? Type { get; set; }
        public string Code { get; set; }
        public string BarCode { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public int UnitRef { get; set; }
        public bool IsUnitRatioConstant { get; set; }
        public bool CanHaveTracing { get; set; }
        public bool IsPricingBasedOnTracing { get; set; }
        public bool TaxExempt { get; set; }
        public bool TaxExemptPurchase { get; set; }
        public bool Sellable { get; set; }
        public int? DefaultStockRef { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public bool IsActive { get; set; }
        public decimal TaxRate { get; set; }
        public decimal DutyRate { get; set; }
        public bool SerialTracking { get; set; }
        public int? SaleGroupRef { get; set; }
        public int? PurchaseGroupRef { get; set; }
        public decimal? Quantity { get; set; }
        /// <summary>
        /// Starts at 0 rather than null, so a freshly built instance reports a ratio of 0 until a
        /// value is assigned.
        /// </summary>
        public float? UnitsRatio { get; set; } = 0;
    }
    public class ViewPriceNoteItem
    {
        public int PriceNoteItemID { get; set; }
        /// <summary>
        /// Typed as string here, while ViewItem and ViewModelPriceNoteItemNew use int for UnitRef.
        /// </summary>
        public string UnitRef { get; set; }   
        public decimal Fee { get; set; }
        public decimal Discount { get; set; }
        public decimal AdditionRate { get; set; }
        public int? SaleTypeRef { get; set; }

    }
    /// <summary>
    /// Keeps input and output quantities separately; no balance is computed in this class.
    /// </summary>
    public class ViewItemStockSummary
    {
        public string StockRef { get; set; }
        public string UnitRef { get; set; }
        public decimal OutputQuantity { get; set; }
        public decimal InputQuantity { get; set; }
        
    }
    /// <summary>
    /// All references here are non-nullable ints, unlike SaleTypeRef in ViewPriceNoteItem.
    /// </summary>
    public class ViewModelPriceNoteItemNew : ViewModelsToken
    {
        public int SaleTypeRef { get; set; }
        public int ItemRef { get; set; }
        public int UnitRef { get; set; }
        public decimal Fee { get; set; }
    }
}
