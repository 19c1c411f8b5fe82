namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the item and party reads that filter by item, sale type, fiscal year and
    /// stock, or page through rows (Limited, Skip, and DateToString for rows changed after it).
    /// </summary>
    public class ViewModelItemToken : ViewModelsToken
    {
        public int? ItemRef { get; set; }
        public int SaleTypeRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int? StockRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public string? DateToString { get; set; }
    }
}
