using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// An INV.Item row with its unit titles, its sale price rows and its stock rows per warehouse,
    /// as the item code and item search reads return it. Type is text: "2" marks a service. The
    /// stock list starts empty, so the search can add each warehouse's rows to it.
    /// </summary>
    public class ViewModelsItem
    {
        public int ItemID { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public string BarCode { get; set; }
        public int? UnitRef { get; set; }
        public int? SecondaryUnitRef { get; set; }
        public int? SaleUnitRef { get; set; }
        public bool IsUnitRatioConstant { get; set; }
        public double? UnitsRatio { get; set; }
        public double? MinimumAmount { get; set; }
        public double? MaximumAmount { get; set; }
        public bool CanHaveTracing { get; set; }
        public int? TracingCategoryRef { get; set; }
        public bool IsPricingBasedOnTracing { get; set; }
        public bool TaxExempt { get; set; }
        public bool TaxExemptPurchase { get; set; }
        public bool Sellable { get; set; }
        public int? DefaultStockRef { get; set; }
        public int? PurchaseGroupRef { get; set; }
        public int? SaleGroupRef { get; set; }
        public int? CompoundBarcodeRef { get; set; }
        public int? ItemCategoryRef { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public bool IsActive { get; set; }
        public int? AccountSLRef { get; set; }
        public decimal TaxRate { get; set; }
        public decimal DutyRate { get; set; }
        public int? CodingGroupRef { get; set; }
        public bool SerialTracking { get; set; }
        public decimal? Weight { get; set; }
        public decimal? Volume { get; set; }
        public string IranCode { get; set; }
        public string UnitTitle { get; set; }
        public string SecondaryUnitTitle { get; set; }
        public List<PriceNoteItem> PriceNoteItem { get; set; }
        public List<ViewModelStockNoteItem> ItemStockSummary { get; set; } = new();
    }
}
