namespace LorviVan.Controllers
{
    /// <summary>
    /// Holds the request model of RepositoryItem.GenerateItem. It is no controller: no route adds
    /// an item this way, and MVC does not take a static class as one.
    /// </summary>
    public static class GenerateItemController
    {
        /// <summary>
        /// A new item's fields; Type, the units and the default stock fall back to the settings
        /// when left null.
        /// </summary>
        public class ViewModelItemGenerate
        {
            public int? Type { get; set; }
            public string Code { get; set; }
            public string Title { get; set; }
            public string BarCode { get; set; }
            public int? UnitRef { get; set; }
            public int? SaleUnitRef { get; set; }
            public decimal TaxRate { get; set; }
            public int? DefaultStockRef { get; set; }
            public int? PurchaseGroupRef { get; set; }
            public int? SaleGroupRef { get; set; }
            public string IranCode { get; set; }
        }
    }
}
