/*
 * Reads inventory items and their stock totals from the INV and SLS tables through Dapper, using
 * the connection string from Connection.SepiNornevel(). The async lookups return plain item rows
 * filtered by ID, code or unit, through DapperEntities.ReturnListQuery. The paged methods open one
 * SqlConnection and read a window of items. For each item they run two more queries, one for
 * per-stock summaries in the configured default fiscal year and one for price note rows, then
 * build a new Item that carries both lists. GetItemStockSummaryByItemRef returns summed quantities
 * per item and stock for a comma-separated list of item IDs.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace LorviVan.Repository.Nornevel.INV
{


    public partial class RepositoryItem
    {


        /// <summary>
        /// Returns every INV.Item row, newest ItemID first, with the explicit column list mapped
        /// onto Item by name.
        /// </summary>
        public async Task<List<Item>> GetItem()
        {
            try
            {
                var _result = await DapperEntities.ReturnListQuery<Item>("SELECT ItemID, Type, Code, Title, Title_En, BarCode, UnitRef, SecondaryUnitRef, SaleUnitRef, IsUnitRatioConstant, UnitsRatio, MinimumAmount, MaximumAmount, CanHaveTracing, TracingCategoryRef, IsPricingBasedOnTracing, TaxExempt, Sellable, DefaultStockRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IranCode, PurchaseGroupRef, SaleGroupRef, TaxExemptPurchase, CompoundBarcodeRef, ItemCategoryRef, IsActive, AccountSLRef, TaxRate, DutyRate, CodingGroupRef, SerialTracking, Weight, Volume FROM INV.Item order by ItemID desc", Connection.SepiNornevel(), null);

                // An empty result becomes a fresh empty list, so a caller sees an empty list for
                // no rows and null only for a failure.
                var deser = _result;
                var items = deser.ToList();
                if (items.Any())
                {

                    return items;

                }
                else
                {
                    return new List<Item>();
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the connection, the query or the mapping, is
                // swallowed here, so callers must check for null rather than catch.
                return null;
            }
        }

        /// <summary>
        /// Pages through items ordered by ItemId, where limited and page are the inclusive first
        /// and last ROW_NUMBER positions, not a page size and a page index. For example, limited =
        /// 51 and page = 100 returns the 51st to 100th matching rows, and limited &gt; page returns
        /// nothing. An optional date keeps only rows modified strictly after it, and an optional
        /// itemRef keeps only that ItemID. Numbering is applied after filtering, so positions count
        /// matching rows only.
        /// </summary>
        public List<Item> GetItemLimited(int limited, int page, DateTime? date, int? itemRef)
        {
            try
            {
                // Read once per call; its DefaultFiscalYearsRef restricts every stock-summary
                // query in the loop below.
                var nornevelConfig = NornevelConfiguration.GetNornevelConfiguration();

                string sql = "";
                var sourceItem = new List<Item>();
                // This single open connection serves the page query and both per-item queries, and
                // it is closed only after all items are built.
                var _ConnectionTest = new SqlConnection(Connection.SepiNornevel());
                _ConnectionTest.Open();
                // Each of the four branches differs only in the WHERE clause inside the CTE; the
                // outer BETWEEN window is the same.
                if (itemRef != null)
                {



                    if (date != null)
                    {
                        // The invariant-culture format keeps milliseconds and a fixed date layout
                        // whatever the server culture is, so the literal compares the same way
                        // everywhere.
                        sql = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY INV.Item.ItemId) AS RowNum, * FROM Inv.Item Where (Inv.Item.LastModificationDate > '" + date.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "' AND Inv.Item.ItemID ='" + itemRef.ToString() + "')) SELECT * FROM NumberedRows WHERE RowNum BETWEEN " + limited.ToString() + " AND " + page.ToString() + "";
                    }
                    else
                    {
                        sql = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY INV.Item.ItemId) AS RowNum, * FROM Inv.Item Where (Inv.Item.ItemID ='" + itemRef.ToString() + "')) SELECT * FROM NumberedRows WHERE RowNum BETWEEN " + limited.ToString() + " AND " + page.ToString() + " ";
                    }

                    // SELECT * with RowNum maps onto Item by column name, and the RowNum column
                    // itself has no Item property to fill.
                    var _result = _ConnectionTest.Query<Item>(sql).ToList();

                    if (_result.Count > 0)
                    {
                        foreach (var m in _result)
                        {
                            var _itemstockId = new List<ItemStockSummary>();
                            var _selling = new List<PriceNoteItem>();

                            // Keeps one row per StockRef, the one with the highest
                            // ItemStockSummaryID, but replaces its Quantity with the sum over all
                            // of that stock's rows for this item and fiscal year. For example,
                            // stock 5 with rows 10 (Quantity 3) and 12 (Quantity 4) yields row 12
                            // with Quantity 7. Rows come back newest first.
                            var itemDataStock = _ConnectionTest.Query<ItemStockSummary>("WITH RankedItems AS ( SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity,Quantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, ROW_NUMBER() OVER (PARTITION BY StockRef ORDER BY ItemStockSummaryID DESC) AS RowNum FROM INV.ItemStockSummary WHERE ItemRef = '" + m.ItemID.ToString() + "' and FiscalYearRef = '" + nornevelConfig.DefaultFiscalYearsRef.ToString() + "' ) SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, (SELECT SUM(Quantity) FROM RankedItems AS SubQuery WHERE SubQuery.StockRef = RankedItems.StockRef) AS Quantity FROM RankedItems WHERE RowNum = 1 ORDER BY ItemStockSummaryID DESC;").ToList();

                            // With no summary rows the item keeps the empty list made above rather
                            // than null.
                            if (itemDataStock.Any())
                            {
                                _itemstockId = itemDataStock;
                            }

                            // Price note rows for the item, newest PriceNoteItemID first, read on
                            // the same open connection.
                            var _selectPriceNoteItem = _ConnectionTest.Query<PriceNoteItem>("SELECT  * FROM SLS.PriceNoteItem Where ItemRef=" + m.ItemID.ToString() + " order by PriceNoteItemID desc", Connection.SepiNornevel());

                            if (_selectPriceNoteItem != null)
                            {
                                _selling = _selectPriceNoteItem.ToList();
                            }

                            // A new Item is built from a subset of the row's fields plus the two
                            // child lists. Unit, group, category, account, weight and volume
                            // columns are not copied, so they hold whatever a new Item gives them.
                            var item = new Item()
                            {
                                Type = m.Type,
                                Code = m.Code,
                                LastModificationDate = m.LastModificationDate,
                                Title = m.Title,
                                Title_En = m.Title_En,
                                Creator = m.Creator,
                                CreationDate = m.CreationDate,
                                BarCode = m.BarCode,
                                LastModifier = m.LastModifier,
                                IsActive = m.IsActive,
                                Version = m.Version,
                                TaxRate = m.TaxRate,
                                DutyRate = m.DutyRate,
                                TaxExempt = m.TaxExempt,
                                TaxExemptPurchase = m.TaxExemptPurchase,
                                DefaultStockRef = m.DefaultStockRef,
                                IsPricingBasedOnTracing = m.IsPricingBasedOnTracing,
                                IranCode = m.IranCode,
                                IsUnitRatioConstant = m.IsUnitRatioConstant,
                                PriceNoteItem = _selling,
                                ItemStockSummary = _itemstockId,
                                Sellable = m.Sellable,
                                SerialTracking = m.SerialTracking,
                                ItemID = m.ItemID,
                                CanHaveTracing = m.CanHaveTracing
                            };
                            sourceItem.Add(item);
                        }

                    }

                }
                else
                {
                    // Same pattern without the item filter: the date branch pages only rows
                    // modified after the given moment, and the other branch pages the whole table.
                    if (date != null)
                    {
                        sql = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY INV.Item.ItemId) AS RowNum, * FROM Inv.Item Where (Inv.Item.LastModificationDate > '" + date.Value.ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "')) SELECT * FROM NumberedRows WHERE RowNum BETWEEN " + limited.ToString() + " AND " + page.ToString() + ""; ;
                    }
                    else
                    {
                        sql = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY INV.Item.ItemId) AS RowNum, * FROM Inv.Item ) SELECT * FROM NumberedRows WHERE RowNum BETWEEN " + limited.ToString() + " AND " + page.ToString() + " ";
                    }
                    // The enrichment loop below repeats the one in the itemRef branch: one stock
                    // query and one price query per returned row.
                    var _result = _ConnectionTest.Query<Item>(sql).ToList();

                    if (_result.Count > 0)
                    {
                        foreach (var m in _result)
                        {
                            var _itemstockId = new List<ItemStockSummary>();
                            var _selling = new List<PriceNoteItem>();
                            // Same latest-row-per-stock query with summed Quantity as in the
                            // itemRef branch, scoped to the default fiscal year.
                            var itemDataStock = _ConnectionTest.Query<ItemStockSummary>("WITH RankedItems AS ( SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity,Quantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, ROW_NUMBER() OVER (PARTITION BY StockRef ORDER BY ItemStockSummaryID DESC) AS RowNum FROM INV.ItemStockSummary WHERE ItemRef = '" + m.ItemID.ToString() + "' and FiscalYearRef = '" + nornevelConfig.DefaultFiscalYearsRef.ToString() + "' ) SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, (SELECT SUM(Quantity) FROM RankedItems AS SubQuery WHERE SubQuery.StockRef = RankedItems.StockRef) AS Quantity FROM RankedItems WHERE RowNum = 1 ORDER BY ItemStockSummaryID DESC;").ToList();

                            if (itemDataStock.Any())
                            {
                                _itemstockId = itemDataStock;
                            }

                            var _selectPriceNoteItem = _ConnectionTest.Query<PriceNoteItem>("SELECT  * FROM SLS.PriceNoteItem Where ItemRef=" + m.ItemID.ToString() + " order by PriceNoteItemID desc", Connection.SepiNornevel());

                            if (_selectPriceNoteItem != null)
                            {
                                _selling = _selectPriceNoteItem.ToList();
                            }

                            // Same field subset as above; the fields left out are not filled here
                            // either.
                            var item = new Item()
                            {
                                Type = m.Type,
                                Code = m.Code,
                                LastModificationDate = m.LastModificationDate,
                                Title = m.Title,
                                Title_En = m.Title_En,
                                Creator = m.Creator,
                                CreationDate = m.CreationDate,
                                BarCode = m.BarCode,
                                LastModifier = m.LastModifier,
                                IsActive = m.IsActive,
                                Version = m.Version,
                                TaxRate = m.TaxRate,
                                DutyRate = m.DutyRate,
                                TaxExempt = m.TaxExempt,
                                TaxExemptPurchase = m.TaxExemptPurchase,
                                DefaultStockRef = m.DefaultStockRef,
                                IsPricingBasedOnTracing = m.IsPricingBasedOnTracing,
                                IranCode = m.IranCode,
                                IsUnitRatioConstant = m.IsUnitRatioConstant,
                                PriceNoteItem = _selling,
                                ItemStockSummary = _itemstockId,
                                Sellable = m.Sellable,
                                SerialTracking = m.SerialTracking,
                                ItemID = m.ItemID,
                                CanHaveTracing = m.CanHaveTracing
                            };
                            sourceItem.Add(item);
                        }

                    }
                }
                // Reached only when no query threw, since the catch below does not close the
                // connection.
                _ConnectionTest.Close();

                // Both outcomes return a list; the empty case is a new list rather than the empty
                // sourceItem.
                if (sourceItem.Any())
                {

                    return sourceItem;

                }
                else
                {
                    return new List<Item>();
                }
            }
            catch (Exception ex)
            {
                // Rethrows as a plain Exception whose message is the prefix followed by the
                // original message text.
                throw new Exception("Application Error in sql :" + ex.Message);
            }
        }

        /// <summary>
        /// Unlike GetItemLimited, the bounds filter on ItemID values rather than row positions,
        /// even though RowNum is still computed. For example, limited = 100 and page = 150 returns
        /// items whose IDs fall between 100 and 150 inclusive, however many that is, with gaps
        /// where IDs are missing. No date or single-item filter applies.
        /// </summary>
        public List<Item> GetItemLimitedByItemId(int limited, int page)
        {
            try
            {
                var nornevelConfig = NornevelConfiguration.GetNornevelConfiguration();
                string sql = "";
                var sourceItem = new List<Item>();
                var _ConnectionTest = new SqlConnection(Connection.SepiNornevel());
                _ConnectionTest.Open();

                // RowNum is returned as a column but plays no part in the filter.
                sql = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY INV.ITEM.ITEMID) AS RowNum, * FROM Inv.Item ) SELECT * FROM NumberedRows WHERE ITEMID BETWEEN " + limited.ToString() + " AND " + page.ToString() + " ";


                // Each returned item gets the same stock and price enrichment as the paged method,
                // on this one connection.
                var _result = _ConnectionTest.Query<Item>(sql).ToList();

                if (_result.Count > 0)
                {
                    foreach (var m in _result)
                    {
                        var _itemstockId = new List<ItemStockSummary>();
                        var _selling = new List<PriceNoteItem>();
                        // Latest summary row per StockRef for this item in the default fiscal
                        // year, with Quantity summed across that stock's rows.
                        var itemDataStock = _ConnectionTest.Query<ItemStockSummary>("WITH RankedItems AS ( SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity,Quantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, ROW_NUMBER() OVER (PARTITION BY StockRef ORDER BY ItemStockSummaryID DESC) AS RowNum FROM INV.ItemStockSummary WHERE ItemRef = '" + m.ItemID.ToString() + "' and FiscalYearRef = '" + nornevelConfig.DefaultFiscalYearsRef.ToString() + "' ) SELECT ItemStockSummaryID, StockRef, ItemRef, TracingRef, [Order], UnitRef, InputQuantity, OutputQuantity, SaleQuantity, FiscalYearRef, SaleWithReserveQuantity, (SELECT SUM(Quantity) FROM RankedItems AS SubQuery WHERE SubQuery.StockRef = RankedItems.StockRef) AS Quantity FROM RankedItems WHERE RowNum = 1 ORDER BY ItemStockSummaryID DESC;").ToList();

                        if (itemDataStock.Any())
                        {
                            _itemstockId = itemDataStock;
                        }

                        var _selectPriceNoteItem = _ConnectionTest.Query<PriceNoteItem>("SELECT  * FROM SLS.PriceNoteItem Where ItemRef=" + m.ItemID.ToString() + " order by PriceNoteItemID desc", Connection.SepiNornevel());

                        if (_selectPriceNoteItem != null)
                        {
                            _selling = _selectPriceNoteItem.ToList();
                        }

                        // Builds the returned item from the same field subset, attaching the stock
                        // and price lists.
                        var item = new Item()
                        {
                            Type = m.Type,
                            Code = m.Code,
                            LastModificationDate = m.LastModificationDate,
                            Title = m.Title,
                            Title_En = m.Title_En,
                            Creator = m.Creator,
                            CreationDate = m.CreationDate,
                            BarCode = m.BarCode,
                            LastModifier = m.LastModifier,
                            IsActive = m.IsActive,
                            Version = m.Version,
                            TaxRate = m.TaxRate,
                            DutyRate = m.DutyRate,
                            TaxExempt = m.TaxExempt,
                            TaxExemptPurchase = m.TaxExemptPurchase,
                            DefaultStockRef = m.DefaultStockRef,
                            IsPricingBasedOnTracing = m.IsPricingBasedOnTracing,
                            IranCode = m.IranCode,
                            IsUnitRatioConstant = m.IsUnitRatioConstant,
                            PriceNoteItem = _selling,
                            ItemStockSummary = _itemstockId,
                            Sellable = m.Sellable,
                            SerialTracking = m.SerialTracking,
                            ItemID = m.ItemID,
                            CanHaveTracing = m.CanHaveTracing
                        };
                        sourceItem.Add(item);
                    }

                }

                // The connection is closed here and, as in the other paged method, not on the
                // exception path.
                _ConnectionTest.Close();
                if (sourceItem.Any())
                {

                    return sourceItem;

                }
                else
                {
                    return new List<Item>();
                }
            }
            catch (Exception ex)
            {
                // Rethrows with only the original message text after the fixed prefix.
                throw new Exception("Application Error in sql :" + ex.Message);
            }
        }

        /// <summary>
        /// Takes item IDs as one comma-separated string and returns, for each of those items, the
        /// total Quantity per StockRef in the default fiscal year.
        /// </summary>
        public List<ItemStockSummary> GetItemStockSummaryByItemRef(string itemRefs)
        {


            try
            {
                var result = new List<ItemStockSummary>();
                var nornevelConfig = NornevelConfiguration.GetNornevelConfiguration();
                // Each piece is trimmed of spaces and then of single quotes, and non-integers are
                // dropped. For example, "12, '15', abc" becomes [12, 15], and a null input is
                // treated as an empty string.
                var itemRefIds = (itemRefs ?? "").Split(',')
                    .Select(r => r.Trim().Trim('\''))
                    .Where(r => int.TryParse(r, out _))
                    .Select(int.Parse)
                    .ToList();
                // The aliases ItemRef, ItemCode and TotalQuantity let the grouped rows map onto
                // ItemStockSummary by name. The HAVING test on FiscalYearRef drops items that have
                // no summary rows, because their joined FiscalYearRef is NULL, so the left join
                // returns only matched items.
                var search = "SELECT DISTINCT INV.Item.ItemID as ItemRef, INV.Item.Code as ItemCode, INV.ItemStockSummary.StockRef, SUM(INV.ItemStockSummary.Quantity) AS TotalQuantity, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef GROUP BY INV.Item.Code, INV.ItemStockSummary.StockRef, INV.Item.ItemID, INV.ItemStockSummary.FiscalYearRef HAVING (INV.Item.ItemID IN @ItemRefs) AND (INV.ItemStockSummary.FiscalYearRef = " + nornevelConfig.DefaultFiscalYearsRef.ToString() + ")";
                var _ConnectionTest = new SqlConnection(Connection.SepiNornevel());
                _ConnectionTest.Open();
                // The ID list is passed as a Dapper parameter, and Dapper expands it for the IN
                // clause.
                var _result = _ConnectionTest.Query<ItemStockSummary>(search, new { ItemRefs = itemRefIds }).ToList();
                if (_result.Count > 0)
                {
                    // Both paths close the connection and return a list, either the rows found or
                    // the empty list created at the start.
                    _ConnectionTest.Close();
                    return _result;
                }
                _ConnectionTest.Close();
                return result;
            }
            catch (Exception ex)
            {
                // Any failure, including a failure to open the connection, surfaces as a plain
                // Exception with the prefixed message.
                throw new Exception("Application Error in sql :" + ex.Message);
            }
        }

        /// <summary>
        /// Looks up items by ItemID, newest first. With no try/catch here, exceptions reach the
        /// caller instead of turning into null as they do in GetItem.
        /// </summary>
        public async Task<List<Item>> GetItemByItemRef(object id)
        {
            // The id is turned into text with each single quote doubled before it is placed inside
            // the quoted literal, so a quote in the value stays part of the string.
            var _result = await DapperEntities.ReturnListQuery<Item>("SELECT ItemID, Type, Code, Title, Title_En, BarCode, UnitRef, SecondaryUnitRef, SaleUnitRef, IsUnitRatioConstant, UnitsRatio, MinimumAmount, MaximumAmount, CanHaveTracing, TracingCategoryRef, IsPricingBasedOnTracing, TaxExempt, Sellable, DefaultStockRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IranCode, PurchaseGroupRef, SaleGroupRef, TaxExemptPurchase, CompoundBarcodeRef, ItemCategoryRef, IsActive, AccountSLRef, TaxRate, DutyRate, CodingGroupRef, SerialTracking, Weight, Volume FROM INV.Item Where ItemID = '" + id?.ToString()?.Replace("'", "''") + "' order by ItemID desc", Connection.SepiNornevel(), null);

            var deser = _result;
            var items = deser.ToList();
            // An empty result becomes a new empty list, never null.
            if (items.Any())
            {
                return items;
            }
            else
            {
                return new List<Item>();
            }
        }


        /// <summary>
        /// Same lookup as by ItemID, but matches the Code column, so several items sharing a code
        /// all come back.
        /// </summary>
        public async Task<List<Item>> GetItemByItemCode(object id)
        {
            // Quotes in the code are doubled in the same way before the value is embedded in the
            // literal.
            var _result = await DapperEntities.ReturnListQuery<Item>("SELECT ItemID, Type, Code, Title, Title_En, BarCode, UnitRef, SecondaryUnitRef, SaleUnitRef, IsUnitRatioConstant, UnitsRatio, MinimumAmount, MaximumAmount, CanHaveTracing, TracingCategoryRef, IsPricingBasedOnTracing, TaxExempt, Sellable, DefaultStockRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IranCode, PurchaseGroupRef, SaleGroupRef, TaxExemptPurchase, CompoundBarcodeRef, ItemCategoryRef, IsActive, AccountSLRef, TaxRate, DutyRate, CodingGroupRef, SerialTracking, Weight, Volume FROM INV.Item Where Code = '" + id?.ToString()?.Replace("'", "''") + "' order by ItemID desc", Connection.SepiNornevel(), null);

            var deser = _result;
            var items = deser.ToList();
            if (items.Any())
            {
                return items;
            }
            else
            {
                return new List<Item>();
            }
        }

        /// <summary>
        /// Returns every item whose primary UnitRef equals the given value. SecondaryUnitRef and
        /// SaleUnitRef are not checked.
        /// </summary>
        public async Task<List<Item>> GetItemByUnitRef(object id)
        {
            // Same quoting as the other single-value lookups, and any exception likewise
            // propagates to the caller.
            var _result = await DapperEntities.ReturnListQuery<Item>("SELECT ItemID, Type, Code, Title, Title_En, BarCode, UnitRef, SecondaryUnitRef, SaleUnitRef, IsUnitRatioConstant, UnitsRatio, MinimumAmount, MaximumAmount, CanHaveTracing, TracingCategoryRef, IsPricingBasedOnTracing, TaxExempt, Sellable, DefaultStockRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IranCode, PurchaseGroupRef, SaleGroupRef, TaxExemptPurchase, CompoundBarcodeRef, ItemCategoryRef, IsActive, AccountSLRef, TaxRate, DutyRate, CodingGroupRef, SerialTracking, Weight, Volume FROM INV.Item Where UnitRef = '" + id?.ToString()?.Replace("'", "''") + "' order by ItemID desc", Connection.SepiNornevel(), null);

            var deser = _result;
            var items = deser.ToList();
            if (items.Any())
            {
                return items;
            }
            else
            {
                return new List<Item>();
            }
        }
    }
}
