/*
 * Maps an INV.ItemStockSummary row holding input and output totals for one item in one stock and
 * fiscal year, plus several nullable quantity figures, with an optional tracing reference and
 * order value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ItemStockSummary")]
    public class ItemStockSummary
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemStockSummaryID { get; set; }
        public int StockRef { get; set; }
        public int ItemRef { get; set; }
        public string ItemCode { get; set; }
        public Nullable<int> TracingRef { get; set; }
        public Nullable<int> Order { get; set; }
        public int UnitRef { get; set; }
        /// <summary>
        /// InputQuantity and OutputQuantity are non-nullable and default to 0, while the quantity
        /// figures below are nullable, so a row can carry movement totals while those stay unset.
        /// </summary>
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        public Nullable<decimal> Quantity { get; set; }
        public Nullable<decimal> TotalQuantity { get; set; }
        public Nullable<decimal> SaleQuantity { get; set; }
        public Nullable<decimal> SaleWithReserveQuantity { get; set; }
        public int FiscalYearRef { get; set; }
        public bool FeedFromClosingOperation { get; set; }
        

        public virtual Item Item { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual Unit Unit { get; set; }
    }
}
