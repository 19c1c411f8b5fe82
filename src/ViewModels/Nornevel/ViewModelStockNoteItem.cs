namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// An INV.ItemStockSummary row with the title of its warehouse (and of its tracing, where the
    /// item has tracing). UnitRef is text, since the rows made up for services and empty
    /// warehouses carry a unit name there.
    /// </summary>
    public class ViewModelStockNoteItem
    {
        public int ItemStockSummaryID { get; set; }
        public int StockRef { get; set; }
        public string StockTitle { get; set; }
        public int ItemRef { get; set; }
        public int? TracingRef { get; set; }
        public string TracingTitle { get; set; }
        public int? Order { get; set; }
        public string UnitRef { get; set; }
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SaleQuantity { get; set; }
        public decimal? SaleWithReserveQuantity { get; set; }
        public int FiscalYearRef { get; set; }
    }
}
