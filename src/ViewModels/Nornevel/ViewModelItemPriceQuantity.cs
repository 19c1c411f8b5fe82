/*
 * Holds one item's row with its unit, default stock, stock quantities, fee, discount, sale type,
 * warehouse and fiscal year, plus ten text property slots.
 */
namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// Its numeric fields are not nullable, so any left unset hold zero.
    /// </summary>
    public class ViewModelItemPriceQuantity
    {
        public int ItemID {  get; set; }
        public string Code {  get; set; }
        public string Title { get; set; }
        public string BarCode { get; set; }
        public int UnitID {  get; set; }
        public string UnitTitle { get; set; }
        public int DefaultStockRef { get; set; }
        public bool Sellable {  get; set; }
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        /// <summary>
        /// Quantity, SaleQuantity and SaleWithReserveQuantity are kept as separate values; none of
        /// them is derived here.
        /// </summary>
        public decimal Quantity { get; set; }
        public decimal SaleQuantity { get; set; }
        public decimal SaleWithReserveQuantity { get; set; }
        public decimal Fee { get; set; }
        public decimal Discount { get; set; }
        public int SaleTypeRef { get; set; }
        /// <summary>
        /// StockID is text, while DefaultStockRef is an int.
        /// </summary>
        public string StockID { get; set; }
        public string StockCode { get; set; }
        public string StockTitle { get; set; }
        public int FiscalYearRef { get; set; }
        /// <summary>
        /// PropertyAmount1 to PropertyAmount10 are fixed text slots, so a row has no field for an
        /// eleventh property value.
        /// </summary>
        public string PropertyAmount1 { get; set; }
        public string PropertyAmount2 { get; set; }
        public string PropertyAmount3 { get; set; }
        public string PropertyAmount4 { get; set; }
        public string PropertyAmount5 { get; set; }
        public string PropertyAmount6 { get; set; }
        public string PropertyAmount7 { get; set; }
        public string PropertyAmount8 { get; set; }
        public string PropertyAmount9 { get; set; }
        public string PropertyAmount10 { get; set; }
    }
}
