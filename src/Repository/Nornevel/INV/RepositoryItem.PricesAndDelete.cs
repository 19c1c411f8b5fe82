/*
 * Reads sales price-note rows and item stock figures through Dapper, and deletes items, as part of
 * the partial RepositoryItem class. The two price readers return price-note rows for one item or
 * for every item; only the per-item query also joins the item's title and code. The code lookup
 * fetches items by code and attaches each item's price-note rows. It then builds a stock summary
 * whose shape depends on whether the item is of type "2", untracked or tracked, with the default
 * fiscal year taken from NornevelConfiguration. Deletion runs one DELETE and reports its outcome
 * as a string instead of throwing.
 */
using Serilog;
using System.Data.SqlClient;
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Nornevel;
using ViewModelPriceNoteItem = LorviVan.Model.Nornevel.PriceNoteItem;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace LorviVan.Repository.Nornevel.INV
{
    public partial class RepositoryItem
    {

        /// <summary>
        /// Returns the price-note rows whose ItemRef equals the given id, each carrying the joined
        /// item Title and Code. The left outer join keeps a price row even when no INV.Item row
        /// matches; Title and Code are then null.
        /// </summary>
        public async Task<List<PriceNoteItem>> GetItemPriceByItemId(object id)
        {
            // The id is sent as a string via ToString; a null id becomes a null parameter value
            // instead of throwing.
            var query = await DapperEntities.ReturnListQuery<PriceNoteItem>(
                "SELECT SLS.PriceNoteItem.PriceNoteItemID, SLS.PriceNoteItem.PriceNoteRef, SLS.PriceNoteItem.SaleTypeRef, SLS.PriceNoteItem.ItemRef, SLS.PriceNoteItem.UnitRef, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.CurrencyRef, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.CanChangeInvoiceFee, SLS.PriceNoteItem.CanChangeInvoiceDiscount, SLS.PriceNoteItem.AdditionRate, SLS.PriceNoteItem.TracingRef, SLS.PriceNoteItem.CustomerGroupingRef, SLS.PriceNoteItem.LowerMargin, SLS.PriceNoteItem.UpperMargin, INV.Item.Title, INV.Item.Code FROM SLS.PriceNoteItem LEFT OUTER JOIN INV.Item ON SLS.PriceNoteItem.ItemRef = INV.Item.ItemID Where SLS.PriceNoteItem.ItemRef = @ItemRef order by SLS.PriceNoteItem.ItemRef desc",
                Connection.SepiNornevel(), new { ItemRef = id?.ToString() });




            List<PriceNoteItem> response = query.ToList();

            // Both branches give a list, so callers get an empty list, not null, when nothing
            // matches.
            return response.Any() ? response : new List<PriceNoteItem>();
        }

        /// <summary>
        /// Returns every row of SLS.PriceNoteItem with no filter and no join, so Title and Code are
        /// not selected here, unlike in GetItemPriceByItemId.
        /// </summary>
        public async Task<List<PriceNoteItem>> GetItemPricePriceItem()
        {
            var query = await DapperEntities.ReturnListQuery<PriceNoteItem>(
                @"SELECT 
    PriceNoteItemID,
    PriceNoteRef,
    SaleTypeRef,
    ItemRef,
    UnitRef,
    Fee,
    CurrencyRef,
    Discount,
    CanChangeInvoiceFee,
    CanChangeInvoiceDiscount,
    AdditionRate,
    TracingRef,
    CustomerGroupingRef,
    LowerMargin,
    UpperMargin
FROM 
    SLS.PriceNoteItem",
                Connection.SepiNornevel(), null);




            List<PriceNoteItem> response = query.ToList();

            return response.Any() ? response : new List<PriceNoteItem>();
        }

        /// <summary>
        /// Looks up items by Code and returns them with their price-note rows and a stock summary
        /// for the configured default fiscal year. The _log parameter is not used in this body.
        /// </summary>
        public async Task<List<ViewModelsItem>> GetItemQuantityPriceByItemCode(object id, LogWriter _log)
        {
            var lstItem = new List<ViewModelsItem>();
            // Rejects null and three string values before any database work. A non-string id skips
            // the string checks, because "as string" yields null. Since this throw is outside the
            // try, its message is not wrapped again.
            if (id == null || id as string == "" || id as string == "NULL" || id as string == "null")
            {
                throw new Exception("Application Error : Please Enter Item Code");
            }

            try
            {
                // Uses the __connectionstring field, while the two price readers above use
                // Connection.SepiNornevel().
                SqlConnection _sqlcon = new SqlConnection(__connectionstring);
                var stg = NornevelConfiguration.GetNornevelConfiguration();
                // A missing configuration is thrown inside the try, so the catch below wraps it.
                // The caller then sees "Application Error :Application Error :
                // NornevelConfiguration NULL".
                if (stg == null)
                    throw new Exception("Application Error : NornevelConfiguration NULL");

                // This is the only asynchronous query. The price and stock queries per item below
                // run synchronously and buffered on the same connection object.
                var query = await _sqlcon.QueryAsync<ViewModelsItem>(
                    "SELECT * FROM INV.Item Where Code = @Code",
                    new { Code = id });

                var data = query.ToList();
                if (data.Any())
                {
                    foreach (var Item in data)
                    {
                        // Type is compared as the string "2". These service items get no stock
                        // lookup, only one synthetic stock row.
                        if (Item.Type == "2") // خدمات
                        {
                            ViewModelsItem resp = new ViewModelsItem();
                            // From here resp refers to the queried item itself, so the price and
                            // stock lists are attached to the object returned by the code query.
                            resp = Item;
                            //قیمت کالا
                            var priceNoteItems = _sqlcon.Query<ViewModelPriceNoteItem>(
                                "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = @ItemID)",
                                new { ItemID = Item.ItemID }, buffered: true);
                            var priceNoteItemsList = priceNoteItems.ToList();
                            resp.PriceNoteItem = priceNoteItemsList;
                            //موجودی
                            List<ViewModelStockNoteItem> lstItemStockSummary = new List<ViewModelStockNoteItem>();
                            // Synthetic stock row for a service item: Quantity 1, StockRef 0,
                            // TracingRef 0 and the configured default fiscal year.
                            ViewModelStockNoteItem items = new ViewModelStockNoteItem
                            {
                                ItemRef = Item.ItemID,
                                FiscalYearRef = stg.DefaultFiscalYearsRef,
                                InputQuantity = 0,
                                ItemStockSummaryID = 0,
                                Order = 1,
                                OutputQuantity = 0,
                                Quantity = 1,
                                SaleQuantity = 0,
                                SaleWithReserveQuantity = 0,
                                StockRef = 0,
                                StockTitle = "خدمات",
                                TracingRef = 0,
                                UnitRef = "پیش فرض"
                            };
                            lstItemStockSummary.Add(items);
                            resp.ItemStockSummary = lstItemStockSummary;


                            lstItem.Add(resp);
                        }
                        else
                        {
                            // Items of another type are split by CanHaveTracing. The two branches
                            // differ only in that the tracked summary query also joins INV.Tracing
                            // to fill TracingTitle.
                            if (!Item.CanHaveTracing) //  بدون ردیابی
                            {
                                ViewModelsItem resp = new ViewModelsItem();
                                resp = Item;
                                //قیمت کالا
                                var priceNoteItems = _sqlcon.Query<ViewModelPriceNoteItem>(
                                    "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = @ItemID)",
                                    new { ItemID = Item.ItemID }, buffered: true);
                                var priceNoteItemsList = priceNoteItems.ToList();
                                resp.PriceNoteItem = priceNoteItemsList;

                                //موجودی
                                string strSql =
                                    "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = @ItemID)";
                                // Lists the stocks linked to the item through INV.ItemStock. The
                                // inner join drops links whose stock row is missing.
                                var ItemStockSummary =
                                    _sqlcon.Query<ViewModelStockNoteItem>(strSql,
                                        new { ItemID = Item.ItemID }, buffered: true).ToList();
                                // Only items with at least one ItemStock row are added to the
                                // result. An untracked item with no stock links is left out of
                                // lstItem entirely.
                                if (ItemStockSummary != null && ItemStockSummary.Count > 0)
                                {
                                    List<ViewModelStockNoteItem> lstItemStockSummary =
                                        new List<ViewModelStockNoteItem>();

                                    foreach (var itm in ItemStockSummary)
                                    {
                                        // The parameters depend only on the item and fiscal year,
                                        // not on itm, so each pass of the loop runs the same
                                        // query.
                                        var stk = _sqlcon.Query<ViewModelStockNoteItem>(
                                            "SELECT INV.ItemStockSummary.*, INV.Stock.Title AS StockTitle FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID WHERE (INV.ItemStockSummary.ItemRef = @ItemID) AND (INV.ItemStockSummary.FiscalYearRef = @FiscalYearRef)",
                                            new { ItemID = Item.ItemID, FiscalYearRef = stg.DefaultFiscalYearsRef },
                                            buffered: true).ToList();

                                        if (stk.Any())
                                        {
                                            // A non-empty summary result replaces the whole list,
                                            // so any placeholder rows added on earlier passes are
                                            // discarded.
                                            lstItemStockSummary = stk;
                                        }
                                        else //موجودی صفر
                                        {
                                            // With no summary rows, each linked stock gets a
                                            // zero-quantity row. For example, an item linked to
                                            // three stocks with no summary for the fiscal year
                                            // ends with three rows, all with Quantity 0 and each
                                            // with its own StockRef and StockTitle.
                                            ViewModelStockNoteItem items = new ViewModelStockNoteItem
                                            {
                                                ItemRef = Item.ItemID,
                                                FiscalYearRef = stg.DefaultFiscalYearsRef,
                                                InputQuantity = 0,
                                                ItemStockSummaryID = 0,
                                                Order = 1,
                                                OutputQuantity = 0,
                                                Quantity = 0,
                                                SaleQuantity = 0,
                                                SaleWithReserveQuantity = 0,
                                                StockRef = itm.StockRef,
                                                StockTitle = itm.StockTitle,
                                                TracingRef = 0,
                                                UnitRef = "پیش فرض"
                                            };
                                            lstItemStockSummary.Add(items);
                                        }

                                    }

                                    // Assigned once all linked stocks have been visited, so the
                                    // list reflects the last pass.
                                    resp.ItemStockSummary = lstItemStockSummary;
                                    lstItem.Add(resp);
                                }
                            }
                            else //با ردیابی
                            {
                                ViewModelsItem resp = new ViewModelsItem();
                                resp = Item;
                                //قیمت کالا
                                var priceNoteItems = _sqlcon.Query<ViewModelPriceNoteItem>(
                                    "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = @ItemID)",
                                    new { ItemID = Item.ItemID }, buffered: true);

                                var priceNoteItemsList = priceNoteItems.ToList();
                                resp.PriceNoteItem = priceNoteItemsList;
                                //موجودی
                                string strSql =
                                    "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = @ItemID)";
                                // Same stock-link query as in the untracked branch. Tracked items
                                // with no links are likewise left out of the result.
                                var ItemStockSummary =
                                    _sqlcon.Query<ViewModelStockNoteItem>(strSql,
                                        new { ItemID = Item.ItemID }, buffered: true).ToList();

                                if (ItemStockSummary != null && ItemStockSummary.Count > 0)
                                {
                                    List<ViewModelStockNoteItem> lstItemStockSummary =
                                        new List<ViewModelStockNoteItem>();


                                    foreach (var itm in ItemStockSummary)
                                    {
                                        // Left outer joins keep summary rows whose tracing or
                                        // stock reference has no match, leaving TracingTitle or
                                        // StockTitle null.
                                        var stk = _sqlcon.Query<ViewModelStockNoteItem>(
                                            "SELECT INV.ItemStockSummary.*, INV.Stock.Title AS StockTitle,INV.Tracing.Title AS TracingTitle FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Tracing ON INV.ItemStockSummary.TracingRef = INV.Tracing.TracingID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID WHERE (INV.ItemStockSummary.ItemRef = @ItemID) AND (INV.ItemStockSummary.FiscalYearRef = @FiscalYearRef)",
                                            new { ItemID = Item.ItemID, FiscalYearRef = stg.DefaultFiscalYearsRef },
                                            buffered: true).ToList();

                                        if (stk.Any())
                                        {
                                            lstItemStockSummary = stk;
                                        }
                                        else //موجودی صفر
                                        {
                                            // The zero-stock placeholder has TracingRef 0, so no
                                            // tracing is attached to it even though the item can
                                            // have tracing.
                                            ViewModelStockNoteItem items = new ViewModelStockNoteItem
                                            {
                                                ItemRef = Item.ItemID,
                                                FiscalYearRef = stg.DefaultFiscalYearsRef,
                                                InputQuantity = 0,
                                                ItemStockSummaryID = 0,
                                                Order = 1,
                                                OutputQuantity = 0,
                                                Quantity = 0,
                                                SaleQuantity = 0,
                                                SaleWithReserveQuantity = 0,
                                                StockRef = itm.StockRef,
                                                StockTitle = itm.StockTitle,
                                                TracingRef = 0,
                                                UnitRef = "پیش فرض",
                                            };
                                            lstItemStockSummary.Add(items);
                                        }

                                    }

                                    // As in the untracked branch, the list is assigned after the
                                    // loop and the item is then added.
                                    resp.ItemStockSummary = lstItemStockSummary;
                                    lstItem.Add(resp);
                                }

                            }
                        }
                    }
                    // Returns once any item matched the code, even if every matched item was left
                    // out for lack of stock links.
                    return lstItem;
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try is rethrown as a plain Exception holding only the
                // prefixed message. The original exception and stack trace are not attached as an
                // inner exception.
                throw new Exception("Application Error :" + ex.Message);
            }

            // Reached when the code matched no item, and returns an empty list.
            return lstItem;
        }

        /// <summary>
        /// Deletes one INV.Item row by ItemID and returns a status string. Database errors are
        /// caught and returned as text, never thrown.
        /// </summary>
        public string DeleteItemByItemRef(int? ItemId)
        {
            try
            {
                SqlConnection _sqlcon = new SqlConnection(__connectionstring);
                var strsql = "DELETE FROM [INV].[Item] WHERE [INV].[Item].[ItemID] = @ItemID";
                // ExecuteScalar returns the first column of the first row of any result. A
                // non-null value is reported as the CantFindItem error, otherwise "Success" is
                // returned.
                var response = _sqlcon.ExecuteScalar(strsql, new { ItemID = ItemId });
                if (response != null)
                {
                    return "Application Error : CantFindItem";
                }
                return "Success";
            }
            catch (Exception ex)
            {
                // When an inner exception exists, its full ToString text, including type and stack
                // trace, is returned. Otherwise only the outer message is returned.
                if (ex.InnerException != null)
                {
                    return "Application Error :  Exception " + ex.InnerException.ToString();
                }

                return "Application Error :  Exception " + ex.Message;
            }
        }
    }
}
