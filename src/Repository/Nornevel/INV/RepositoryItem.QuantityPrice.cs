/*
 * Reads inventory items together with their sale prices and stock quantities, in two styles. The
 * two async methods load item rows by ID through DapperEntities.ReturnListQuery on
 * Connection.SepiNornevel(). For each item returned, they run two more queries that attach its
 * price note lines and stock summary lines. The three synchronous methods open a SqlConnection
 * from __connectionstring and run one joined query per call, which flattens item, stock summary,
 * unit, stock and price note columns into ViewModelItemPriceQuantity rows. Those rows are filtered
 * by sale type and, depending on the method and arguments, by item ID, fiscal year and stock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using Microsoft.Extensions.Configuration;
using System.Data.SqlClient;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using LorviVan.Extensions;

namespace LorviVan.Repository.Nornevel.INV
{

    public partial class RepositoryItem
    {
        /// <summary>
        /// Produces text for use inside a single-quoted SQL literal by doubling each quote, so an
        /// input of O'Neil becomes O''Neil and the surrounding quotes still pair up. A null value,
        /// or a ToString that returns null, yields an empty string, so the query compares the
        /// column with an empty literal.
        /// </summary>
        private static string SqlStringLiteral(object? value)
        {
            return value?.ToString()?.Replace("'", "''") ?? string.Empty;
        }
        /// <summary>
        /// Works like GetItemQuantityPriceByItemRef, but the first query inner joins FMK.ExtraData
        /// on EntityRef = ItemID for one fixed EntityTypeName to add Note. An item with no such
        /// ExtraData row is not returned at all. An item with several matching ExtraData rows comes
        /// back once per row, and each copy gets its own price and stock lookups.
        /// </summary>
        public async Task<List<Item>> GetItemQuantityPriceDescriptionByItemRef(object? id)
        {
            var item = new List<Item>();


            // Only id comes from the caller here and it passes through SqlStringLiteral; the
            // entity type name is a constant spliced into the text.
            var items = await DapperEntities.ReturnListQuery<Item>(@"SELECT INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, FMK.ExtraData.Note FROM INV.Item INNER JOIN FMK.ExtraData ON INV.Item.ItemID = FMK.ExtraData.EntityRef WHERE (FMK.ExtraData.EntityTypeName = '" + "SG.Inventory.ItemManagement.Common.DsItem" + "') AND (INV.Item.ItemID = '" + SqlStringLiteral(id) + "')", Connection.SepiNornevel());

            var vms = items.ToList();

            // When the first query finds nothing the loop is skipped and an empty list is
            // returned, never null.
            if (vms.Any())
            {
                foreach (var vm in vms)
                {

                    var i = new Item
                    {

                    };

                    // The freshly built Item is replaced by vm, so i and vm are the same object
                    // and the lists below are set on the instance Dapper returned.
                    i = vm;


                    // One extra round trip per item. PriceNoteItem is assigned whatever comes
                    // back, so an item with no price lines gets an empty list rather than keeping
                    // its previous value.
                    var priceNoteItems = await DapperEntities.ReturnListQuery<PriceNoteItem>(@"SELECT PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount, CanChangeInvoiceFee, CanChangeInvoiceDiscount, AdditionRate, TracingRef, CustomerGroupingRef, LowerMargin, UpperMargin FROM SLS.PriceNoteItem Where ItemRef = '" + vm.ItemID.ToString() + "'", Connection.SepiNornevel());

                    var priceNoteItem = priceNoteItems.ToList();

                    i.PriceNoteItem = priceNoteItem;

                    var itemStockSummarys = await DapperEntities.ReturnListQuery<ItemStockSummary>(@"SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, Quantity, SaleQuantity, SaleWithReserveQuantity, FiscalYearRef FROM INV.ItemStockSummary Where ItemRef = '" + vm.ItemID.ToString() + "'", Connection.SepiNornevel());

                    var itemStockSummary = itemStockSummarys.ToList();

                    // Unlike PriceNoteItem, ItemStockSummary is set only when rows exist;
                    // otherwise the property stays as the Item mapping left it.
                    if (itemStockSummary.Any())
                    {
                        i.ItemStockSummary = itemStockSummary;
                    }

                    item.Add(i);
                }
            }

            return item;
        }

        /// <summary>
        /// Loads the item straight from INV.Item with no join, so a matching item is returned
        /// whether or not it has extra data. Then, for every row, price note lines and stock
        /// summary lines are attached exactly as in the description variant. The result is an empty
        /// list when the ID matches nothing.
        /// </summary>
        public async Task<List<Item>> GetItemQuantityPriceByItemRef(object? id)
        {
            var item = new List<Item>();


            var items = await DapperEntities.ReturnListQuery<Item>(@"SELECT ItemID, Type, Code, Title, Title_En, BarCode, UnitRef, SecondaryUnitRef, SaleUnitRef, IsUnitRatioConstant, UnitsRatio, MinimumAmount, MaximumAmount, CanHaveTracing, TracingCategoryRef, IsPricingBasedOnTracing, TaxExempt, TaxExemptPurchase, Sellable, DefaultStockRef, PurchaseGroupRef, SaleGroupRef, CompoundBarcodeRef, ItemCategoryRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IsActive, AccountSLRef, TaxRate, DutyRate, CodingGroupRef, SerialTracking, IranCode, Weight, Volume FROM INV.Item Where ItemID ='" + SqlStringLiteral(id) + "'", Connection.SepiNornevel());

            var vms = items.ToList();

            if (vms.Any())
            {
                foreach (var vm in vms)
                {

                    var i = new Item
                    {

                    };

                    i = vm;


                    var priceNoteItems = await DapperEntities.ReturnListQuery<PriceNoteItem>(@"SELECT PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount, CanChangeInvoiceFee, CanChangeInvoiceDiscount, AdditionRate, TracingRef, CustomerGroupingRef, LowerMargin, UpperMargin FROM SLS.PriceNoteItem Where ItemRef = '" + vm.ItemID.ToString() + "'", Connection.SepiNornevel());

                    var priceNoteItem = priceNoteItems.ToList();

                    i.PriceNoteItem = priceNoteItem;

                    // A second query per item, run after the price lines; with N items the method
                    // makes 1 + 2N database calls.
                    var itemStockSummarys = await DapperEntities.ReturnListQuery<ItemStockSummary>(@"SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, Quantity, SaleQuantity, SaleWithReserveQuantity, FiscalYearRef FROM INV.ItemStockSummary Where ItemRef = '" + vm.ItemID.ToString() + "'", Connection.SepiNornevel());

                    var itemStockSummary = itemStockSummarys.ToList();

                    if (itemStockSummary.Any())
                    {
                        i.ItemStockSummary = itemStockSummary;
                    }

                    item.Add(i);
                }
            }

            return item;
        }
        /// <summary>
        /// Returns one flattened row per combination of an item's stock summary row and its price
        /// line for the given sale type. For example, an item with 2 stock summaries and 3 price
        /// lines of that sale type yields 6 rows. The filter on SLS.PriceNoteItem.SaleTypeRef
        /// discards rows where the left join found no price line, so items without a price for that
        /// sale type are absent. No fiscal year or stock filter is applied, so stock rows of every
        /// year and stock appear.
        /// </summary>
        public List<ViewModelItemPriceQuantity> GetItemQuantityPrice(object? id, int sale)
        {
            // The connection is created but not opened; Dapper's Query opens a closed connection
            // for the call and closes it again.
            var connection = new SqlConnection(__connectionstring);

            var lport = new List<ViewModelItemPriceQuantity>();


            // The ! operator only silences nullability analysis; this is a plain null check that
            // picks between the single-item and all-items queries.
            if (id! != null)
            {


                // sale is an int, so only digits and a possible minus sign enter the SQL text; id
                // is sent as the Dapper parameter @id in string form.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale.ToString() + "') AND (INV.Item.ItemID = @id)", new { id = id?.ToString() });

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }
            else
            {
                // With no id, every item that has a price line of this sale type is returned, each
                // repeated per stock summary row and per price line.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale.ToString() + "')");

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }
            // Empty when nothing matched; the list is never null.
            return lport;
        }

        /// <summary>
        /// دریافت موجودی انبار بر اساس تنظیمات نرم افزار و یا فرم اطلاعات اصالیه عمومی و  
        /// </summary>
        /// <param name="id"></param>
        /// <param name="sale"></param>
        /// <param name="fiscalYears"></param>
        /// <param name="stockRef"></param>
        /// <returns></returns>
        public List<ViewModelItemPriceQuantity> GetItemQuantityPriceBySaleTypeFiscalYearsStockRef(object? id, int sale, int fiscalYears, int stockRef)
        {
            // The configuration is read on every call, even when both fiscalYears and stockRef are
            // supplied.
            ConfigNornevelConfiguration configNornevelConfiguration = NornevelConfiguration.GetNornevelConfiguration();

            int fiscalYears2 = fiscalYears;//سال مالی
            int stockRef2 = stockRef;//ایدی انبار


            // Zero means "use the configured default". For example, fiscalYears = 0 and stockRef =
            // 5 queries DefaultFiscalYearsRef with stock 5, while fiscalYears = 3 and stockRef = 0
            // queries year 3 with DefaultStockRef.
            if (fiscalYears == 0)
            {
                fiscalYears2 = configNornevelConfiguration.DefaultFiscalYearsRef;//سال مالی
            }

            if (stockRef == 0)
            {
                stockRef2 = configNornevelConfiguration.DefaultStockRef;//ایدی انبار
            }


            // As in GetItemQuantityPrice, Dapper opens and closes this connection around each
            // Query call.
            var connection = new SqlConnection(__connectionstring);

            var lport = new List<ViewModelItemPriceQuantity>();


            if (id! != null)
            {


                // The WHERE conditions on ItemStockSummary.FiscalYearRef, Stock.StockID and
                // PriceNoteItem.SaleTypeRef reject the NULLs an unmatched left join produces. Only
                // items with a stock summary in that year and stock and a price line of that sale
                // type are returned. The year, stock and sale values are ints written into the
                // text as quoted literals.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (INV.Item.ItemID = @id) AND (INV.ItemStockSummary.FiscalYearRef = " + "'" + fiscalYears2 + "') AND (INV.Stock.StockID = " + "'" + stockRef2 + "') AND (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale + "')", new { id = id?.ToString() });

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }
            else
            {
                // Same filters without the item condition: every item stocked in the chosen year
                // and stock with a price of this sale type, one row per matching price line.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (INV.ItemStockSummary.FiscalYearRef = " + "'" + fiscalYears2 + "') AND (INV.Stock.StockID = " + "'" + stockRef2 + "') AND (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale + "')");

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }

            return lport;
        }

        /// <summary>
        /// Same as GetItemQuantityPrice plus ten PropertyAmount columns from
        /// INV.ItemPropertyAmount, which is left joined first. An item with no property row still
        /// appears with NULL property columns. An item with several property rows multiplies the
        /// output again, for example 2 property rows × 2 stock rows × 1 price line gives 4 rows.
        /// Fiscal year and stock are not filtered.
        /// </summary>
        public List<ViewModelItemPriceQuantity> GetItemQuantityPriceProperties(object? id, int sale)
        {
            var connection = new SqlConnection(__connectionstring);

            var lport = new List<ViewModelItemPriceQuantity>();


            if (id! != null)
            {


                // The sale type goes into the text as a quoted literal and id goes as the @id
                // parameter, matching GetItemQuantityPrice.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10 FROM INV.Item LEFT OUTER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale.ToString() + "') AND (INV.Item.ItemID = @id)", new { id = id?.ToString() });

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }
            else
            {
                // Without an id, property, stock and price data are returned for all items priced
                // under this sale type.
                var users = connection.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10 FROM INV.Item LEFT OUTER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (SLS.PriceNoteItem.SaleTypeRef = " + "'" + sale.ToString() + "')");

                var cag = users.ToList();

                if (cag.Any())
                {
                    lport.AddRange(cag);

                }
            }
            // Returns the accumulated rows, or an empty list when neither branch found any.
            return lport;
        }


    }
}
