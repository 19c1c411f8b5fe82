/*
 * Looks up inventory items that match a search text and returns them with their sales price-note
 * rows and their per-stock quantity summaries for the configured default fiscal year. For each
 * matched item the code reads its SLS.PriceNoteItem rows, then the stocks it is linked to in
 * INV.ItemStock, then the INV.ItemStockSummary figures once per linked stock. Items without
 * tracing keep the summary rows as stored, while traced items get one summed row per stock. A
 * stock with no summary row gets a zero-quantity placeholder, so every linked stock appears. The
 * list variant repeats this for several searches, and the single-search variant also gives Type
 * "2" items one synthetic summary row without reading stock data.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.ViewModels.Nornevel;
using ViewModelPriceNoteItem = LorviVan.Model.Nornevel.PriceNoteItem;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.INV;

public partial class RepositoryItem
{
    /// <summary>
    /// Runs one item search per request and appends the results in request order, so an item
    /// matched by two requests appears twice. A null or empty request list returns a new empty
    /// list. The body contains no await, so all queries run synchronously before the task is
    /// returned.
    /// </summary>
    public async Task<List<ViewModelsItem>> GetItemQuantityPriceByItemSearchList(List<GetItemQuantityPriceByItemSearchList> vmList)
    {
        if (vmList != null)
        {
            if (vmList.Count > 0)
            {
                // DefaultFiscalYearsRef from this configuration restricts every summary query
                // below and is also copied into the placeholder rows.
                var config = Extensions.NornevelConfiguration.GetNornevelConfiguration();
                // The connection is never opened explicitly. Dapper opens a closed connection for
                // each Query call and closes it afterwards, so every query below runs on its own
                // open and close cycle.
                SqlConnection con = new SqlConnection(Connection.SepiNornevel());
                List<ViewModelsItem> list = new List<ViewModelsItem>();
                foreach (var vm in vmList)
                {
                    // Matches items whose title contains the search text or whose code equals it
                    // exactly. Primary and secondary unit titles come through left joins, so items
                    // without units still return, with null titles. A null Search becomes "",
                    // which makes the pattern '%%' and returns every item with a non-null title.
                    var fetch2 = con.Query<ViewModelsItem>("SELECT INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.Weight, INV.Item.Volume, INV.Item.IranCode, PrimaryUnit.Title AS UnitTitle, SecondaryUnit.Title AS SecondaryUnitTitle FROM INV.Item LEFT OUTER JOIN INV.Unit AS SecondaryUnit ON INV.Item.SecondaryUnitRef = SecondaryUnit.UnitID LEFT OUTER JOIN INV.Unit AS PrimaryUnit ON INV.Item.UnitRef = PrimaryUnit.UnitID Where INV.Item.Title Like '%' + @Search + '%' OR INV.Item.Code = @Search", new { Search = vm.Search ?? "" }).ToList();
                    if (fetch2.Any())
                    {
                        foreach (var item in fetch2)
                        {
                            // Items whose CanHaveTracing equals false keep their summary rows as
                            // stored. Every other item goes to the else branch, where rows are
                            // summed per stock.
                            if (item.CanHaveTracing == false)
                            {
                                ViewModelsItem itemdto = new ViewModelsItem();
                                // This assignment discards the freshly created instance, so
                                // itemdto is the same object Dapper returned, and price and stock
                                // data are attached to that row.
                                itemdto = item;
                                // Every price-note row for the item is attached, with no filter on
                                // price list or any other column.
                                var qprice = con.Query<ViewModelPriceNoteItem>("SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = '" + item.ItemID + "')");
                                var fetch3 = qprice.ToList();
                                itemdto.PriceNoteItem = fetch3;
                                // The inner join with INV.Stock means an ItemStock link whose
                                // stock row does not exist is not listed, so that stock gets no
                                // summary either.
                                var wh = "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = '" + item.ItemID + "')";
                                var qwh = con.Query<ViewModelStockNoteItem>(wh);
                                var fetch5 = qwh.ToList();
                                // An item with no linked stock is never added to the result, even
                                // though its price notes were already loaded.
                                if(fetch5 != null && fetch5.Count > 0)
                                {
                                    foreach(var st in fetch5)
                                    {
                                        // Filters to this item, the default fiscal year and the
                                        // current stock. If the table holds several rows for that
                                        // combination, for example one per TracingRef, all of them
                                        // are appended unchanged.
                                        var wh4 = "SELECT INV.ItemStockSummary.*, INV.Stock.Title AS StockTitle FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID WHERE (INV.ItemStockSummary.ItemRef = '" + item.ItemID + "') AND (INV.ItemStockSummary.FiscalYearRef = '" + config.DefaultFiscalYearsRef + "') AND (INV.ItemStockSummary.StockRef = '" + st.StockRef + "')";
                                        var qwh4 = con.Query<ViewModelStockNoteItem>(wh4);
                                        var fetch8 = qwh4.ToList();
                                        if (fetch8.Any())
                                        {
                                            // AddRange works on the item's existing
                                            // ItemStockSummary, so the view model must already
                                            // hold a non-null list there, otherwise this line
                                            // throws.
                                            itemdto.ItemStockSummary.AddRange(fetch8);
                                        }
                                        else
                                        {


                                            // The zero-quantity row keeps the stock visible to
                                            // callers. Its StockRef and StockTitle come from the
                                            // ItemStock row, because no summary row supplied them;
                                            // ItemStockSummaryID and TracingRef are 0 and Order is
                                            // 1.
                                            ViewModelStockNoteItem strow = new ViewModelStockNoteItem()
                                            {
                                                ItemRef = item.ItemID,
                                                FiscalYearRef = config.DefaultFiscalYearsRef,
                                                InputQuantity = 0,
                                                ItemStockSummaryID = 0,
                                                Order = 1,
                                                OutputQuantity = 0,
                                                Quantity = 0,
                                                SaleQuantity = 0,
                                                SaleWithReserveQuantity = 0,
                                                StockRef = st.StockRef,
                                                StockTitle = st.StockTitle,
                                                TracingRef = 0,
                                                UnitRef = "پیش فرض",

                                            };
                                            // fetch8 is empty in this branch, so after the Add it
                                            // holds only the placeholder, and exactly one row is
                                            // appended for this stock.
                                            fetch8.Add(strow);

                                            itemdto.ItemStockSummary.AddRange(fetch8);
                                        }



                                    }
                                    // The item is added once, after all its stocks have been
                                    // processed, and only when at least one ItemStock link exists.
                                    list.Add(itemdto);
                                }

                            }
                            else
                            {
                                // Traced items take the same steps as above, except that summary
                                // rows are aggregated per stock instead of copied.
                                ViewModelsItem dat = new ViewModelsItem();
                                dat = item;
                                var quer = "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = '" + item.ItemID + "')";
                                var qry = con.Query<ViewModelPriceNoteItem>(quer);
                                var fetch5 = qry.ToList();
                                dat.PriceNoteItem = fetch5;
                                var wh = "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = '" + item.ItemID + "')";
                                var qwh = con.Query<ViewModelStockNoteItem>(wh);
                                var fetch7 = qwh.ToList();
                                if (fetch7 != null && fetch7.Count > 0)
                                {
                                    foreach (var st in fetch7)
                                    {
                                        // Sums all summary rows of the item in this stock and
                                        // fiscal year, so several tracing rows collapse into one.
                                        // For example, rows with Quantity 3 and 5 in the same
                                        // stock give one row with Quantity 8. ItemStockSummaryID
                                        // and TracingRef are not selected, so they keep the view
                                        // model's default values.
                                        var wh9 = "SELECT INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.FiscalYearRef, SUM(INV.ItemStockSummary.InputQuantity) AS InputQuantity, SUM(INV.ItemStockSummary.OutputQuantity) AS OutputQuantity, " +
                                            "SUM(INV.ItemStockSummary.SaleQuantity) AS SaleQuantity, SUM(INV.ItemStockSummary.SaleWithReserveQuantity) AS SaleWithReserveQuantity, SUM(INV.ItemStockSummary.Quantity) AS Quantity, INV.Stock.Title AS StockTitle " +
                                                            "FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID " +
                                                            "WHERE (INV.ItemStockSummary.FiscalYearRef = '" + config.DefaultFiscalYearsRef + "') AND (INV.ItemStockSummary.ItemRef = '" + item.ItemID + "') AND (INV.ItemStockSummary.StockRef = '" + st.StockRef + "') " +
                                                            "GROUP BY INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.FiscalYearRef, INV.Stock.Title;";

                                        var qwh9 = con.Query<ViewModelStockNoteItem>(wh9);
                                        var fetch9 = qwh9.ToList();

                                        // A grouped query whose WHERE matches nothing returns no
                                        // rows at all, so this branch covers a stock with no
                                        // summary rows for the fiscal year.
                                        if (fetch9.Any())
                                        {
                                            dat.ItemStockSummary.AddRange(fetch9);
                                        }
                                        else
                                        {
                                            // Same placeholder as in the non-traced branch, so
                                            // both kinds of item present one row per linked stock
                                            // when data is missing.
                                            ViewModelStockNoteItem strow = new ViewModelStockNoteItem()
                                            {
                                                ItemRef = item.ItemID,
                                                FiscalYearRef = config.DefaultFiscalYearsRef,
                                                InputQuantity = 0,
                                                ItemStockSummaryID = 0,
                                                Order = 1,
                                                OutputQuantity = 0,
                                                Quantity = 0,
                                                SaleQuantity = 0,
                                                SaleWithReserveQuantity = 0,
                                                StockRef = st.StockRef,
                                                StockTitle = st.StockTitle,
                                                TracingRef = 0,
                                                UnitRef = "پیش فرض",


                                            };
                                            fetch9.Add(strow);

                                            dat.ItemStockSummary.AddRange(fetch9);


                                        }

                                    }
                                    // As in the non-traced branch, an item without any linked
                                    // stock is left out of the result.
                                    list.Add(dat);

                                }
                            }

                        }
                    }

                }
                return list;

            }
            // Reached when the request list is empty. A null list falls through to the return
            // below, which gives the same empty result.
            return new List<ViewModelsItem>();



        }
        return new List<ViewModelsItem>();

    }

    /// <summary>
    /// Single-search variant that takes any object as the search text and also handles Type "2"
    /// items. Any exception thrown in the body is caught and rethrown as a plain Exception. Its
    /// message is "Application Error :" followed by the original message, and the original
    /// exception is not attached as the inner exception.
    /// </summary>
    public async Task<List<ViewModelsItem>> GetItemQuantityPriceByItemSearch(object id)
    {
        try
        {


            // Price and stock lookups run on this connection built from __connectionstring. The
            // item search below goes through DapperEntities with Connection.SepiNornevel()
            // instead.
            SqlConnection con = new SqlConnection(__connectionstring);
            var config = NornevelConfiguration.GetNornevelConfiguration();
            // Unlike the list variant, this selects INV.Item columns only, with no unit joins, so
            // the unit title fields are not filled by this query.
            var qry = "SELECT * FROM INV.Item Where Title Like '%' + @Search + '%' OR Code = @Search";
            List<ViewModelsItem> list = new List<ViewModelsItem>();
            // id is turned into text with ToString. A null id gives "", which matches every item
            // with a non-null title because the pattern becomes '%%'.
            var fetch = await DapperEntities.ReturnListQuery<ViewModelsItem>(qry, Connection.SepiNornevel(), new { Search = id?.ToString() ?? "" });
            var fetch2 = fetch.ToList();
            if (fetch2.Any())
            {
                foreach (var item in fetch2)
                {
                    // Type is compared as the string "2". Items of that type get price notes and
                    // one fixed summary row, and no stock tables are queried for them.
                    if (item.Type == "2")
                    {

                        ViewModelsItem itemdto = new ViewModelsItem();
                        itemdto = item;
                        var quer = "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = '" + item.ItemID + "')";
                        var qprice = con.Query<ViewModelPriceNoteItem>(quer);
                        var fetch3 = qprice.ToList();
                        itemdto.PriceNoteItem = fetch3;

                        // The fixed row has Quantity 1, StockRef 0 and a constant stock title. It
                        // replaces ItemStockSummary rather than appending to it, so any entries
                        // already on the item are discarded.
                        List<ViewModelStockNoteItem> strow = new List<ViewModelStockNoteItem>();
                        ViewModelStockNoteItem stro = new ViewModelStockNoteItem()
                        {
                            ItemRef = item.ItemID,
                            FiscalYearRef = config.DefaultFiscalYearsRef,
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
                            UnitRef = "پیش فرض",
                        };
                        strow.Add(stro);
                        itemdto.ItemStockSummary = strow;
                        // Type "2" items are added unconditionally, while other items need at
                        // least one ItemStock link to be returned.
                        list.Add(itemdto);
                    }
                    //در غییر این صورت  بگرد پیدا کن
                    else
                    {

                        // Items whose CanHaveTracing equals false read their summary rows per
                        // stock without aggregation, as in the list variant.
                        if (item.CanHaveTracing == false)
                        {

                            ViewModelsItem itemdto = new ViewModelsItem();
                            itemdto = item;
                            var quer = "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = '" + item.ItemID + "')";
                            var qprice = con.Query<ViewModelPriceNoteItem>(quer);
                            var fetch3 = qprice.ToList();
                            itemdto.PriceNoteItem = fetch3;
                            // The inner join drops links to stocks that have no INV.Stock row.
                            var wh = "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = '" + item.ItemID + "')";
                            var qwh = con.Query<ViewModelStockNoteItem>(wh);
                            var fetch5 = qwh.ToList();
                            if (fetch5 != null && fetch5.Count > 0)
                            {
                                foreach (var st in fetch5)
                                {
                                    // Returns every stored summary row for this item, stock and
                                    // default fiscal year; several rows per stock are all
                                    // appended.
                                    var wh4 = "SELECT INV.ItemStockSummary.*, INV.Stock.Title AS StockTitle FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID WHERE (INV.ItemStockSummary.ItemRef = '" + item.ItemID + "') AND (INV.ItemStockSummary.FiscalYearRef = '" + config.DefaultFiscalYearsRef + "') AND (INV.ItemStockSummary.StockRef = '" + st.StockRef + "')";
                                    var qwh4 = con.Query<ViewModelStockNoteItem>(wh4);
                                    var fetch8 = qwh4.ToList();
                                    if (fetch8.Any())
                                    {



                                        // AddRange requires ItemStockSummary to be a non-null list
                                        // on the queried item.
                                        itemdto.ItemStockSummary.AddRange(fetch8);

                                    }
                                    else
                                    {
                                        ViewModelStockNoteItem strow = new ViewModelStockNoteItem()
                                        {
                                            ItemRef = item.ItemID,
                                            FiscalYearRef = config.DefaultFiscalYearsRef,
                                            InputQuantity = 0,
                                            ItemStockSummaryID = 0,
                                            Order = 1,
                                            OutputQuantity = 0,
                                            Quantity = 0,
                                            SaleQuantity = 0,
                                            SaleWithReserveQuantity = 0,
                                            StockRef = st.StockRef,
                                            StockTitle = st.StockTitle,
                                            TracingRef = 0,
                                            UnitRef = "پیش فرض",


                                        };
                                        // fetch8 was empty, so only the placeholder is appended
                                        // for this stock.
                                        fetch8.Add(strow);

                                        itemdto.ItemStockSummary.AddRange(fetch8);


                                    }

                                }
                                // Added only when the item has at least one linked stock.
                                list.Add(itemdto);
                            }

                        }
                        else
                        {

                            // This explicit check lets through only items whose CanHaveTracing
                            // equals true. An item reaching the else branch with any other value
                            // is dropped from the result without a query.
                            if (item.CanHaveTracing == true)
                            {

                                ViewModelsItem itemdto = new ViewModelsItem();
                                itemdto = item;
                                var quer = "SELECT * FROM SLS.PriceNoteItem WHERE (ItemRef = '" + item.ItemID + "')";
                                var qprice = con.Query<ViewModelPriceNoteItem>(quer);
                                var fetch5 = qprice.ToList();
                                itemdto.PriceNoteItem = fetch5;
                                var wh = "SELECT INV.ItemStock.ItemStockID, INV.ItemStock.ItemRef, INV.ItemStock.StockRef, INV.ItemStock.Version, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode FROM INV.ItemStock INNER JOIN INV.Stock ON INV.ItemStock.StockRef = INV.Stock.StockID WHERE (INV.ItemStock.ItemRef = '" + item.ItemID + "')";
                                var qwh = con.Query<ViewModelStockNoteItem>(wh);
                                var fetch7 = qwh.ToList();
                                if (fetch7 != null && fetch7.Count > 0)
                                {
                                    foreach (var st in fetch7)
                                    {
                                        // Aggregates all summary rows per item, stock and fiscal
                                        // year, so a stock with traced rows of Quantity 2 and 4
                                        // yields one row with Quantity 6.
                                        var wh4 = "SELECT INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.FiscalYearRef, SUM(INV.ItemStockSummary.InputQuantity) AS InputQuantity, SUM(INV.ItemStockSummary.OutputQuantity) AS OutputQuantity, " +
                                            "SUM(INV.ItemStockSummary.SaleQuantity) AS SaleQuantity, SUM(INV.ItemStockSummary.SaleWithReserveQuantity) AS SaleWithReserveQuantity, SUM(INV.ItemStockSummary.Quantity) AS Quantity, INV.Stock.Title AS StockTitle " +
                                                            "FROM INV.ItemStockSummary LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID " +
                                                            "WHERE (INV.ItemStockSummary.FiscalYearRef = '" + config.DefaultFiscalYearsRef + "') AND (INV.ItemStockSummary.ItemRef = '" + item.ItemID + "') AND (INV.ItemStockSummary.StockRef = '" + st.StockRef + "') " +
                                                            "GROUP BY INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.FiscalYearRef, INV.Stock.Title;";

                                        var qwh4 = con.Query<ViewModelStockNoteItem>(wh4);
                                        var fetch8 = qwh4.ToList();

                                        // An empty result means the stock has no summary rows in
                                        // the default fiscal year.
                                        if (fetch8.Any())
                                        {
                                            itemdto.ItemStockSummary.AddRange(fetch8);
                                        }
                                        else
                                        {


                                            // A zero-quantity placeholder carrying the stock
                                            // reference and title from the ItemStock row keeps the
                                            // stock visible.
                                            ViewModelStockNoteItem strow = new ViewModelStockNoteItem()
                                            {

                                                ItemRef = item.ItemID,
                                                FiscalYearRef = config.DefaultFiscalYearsRef,
                                                InputQuantity = 0,
                                                ItemStockSummaryID = 0,
                                                Order = 1,
                                                OutputQuantity = 0,
                                                Quantity = 0,
                                                SaleQuantity = 0,
                                                SaleWithReserveQuantity = 0,
                                                StockRef = st.StockRef,
                                                StockTitle = st.StockTitle,
                                                TracingRef = 0,
                                                UnitRef = "پیش فرض",

                                            };
                                            fetch8.Add(strow);

                                            itemdto.ItemStockSummary.AddRange(fetch8);


                                        }

                                    }
                                    // Added after all its stocks are processed, and skipped when
                                    // the item has no ItemStock links.
                                    list.Add(itemdto);
                                }
                            }

                        }
                    }
                }
                return list;

            }

            // Reached when the search matched no item, so the list returned here is empty.
            return list;

        }
        catch (Exception ex)
        {
            // Only the message text of the caught exception is carried into the new one.
            throw new Exception("Application Error :" + ex.Message);
        }
    }
}
