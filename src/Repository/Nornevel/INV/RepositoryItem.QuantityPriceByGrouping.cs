/*
 * Reads inventory item rows joined with stock summary, unit, stock, sale price note and, in most
 * queries, item property amounts, and maps each row onto ViewModelItemPriceQuantity. Every method
 * branches on whether id is null: a non-null id narrows the rows to one item, sale group or coding
 * group, while null drops only that filter and keeps the others. The first two methods run
 * synchronously through Dapper's Query on a new SqlConnection built from __connectionstring. The
 * last two await DapperEntities.ReturnListQuery against Connection.SepiNornevel(). The methods
 * share no state beyond that connection string, so they can be called in any order, and each
 * builds and returns its own list.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using LorviVan.Database;
using LorviVan.ViewModels.Nornevel;

namespace LorviVan.Repository.Nornevel.INV
{
    public partial class RepositoryItem
    {
        /// <summary>
        /// Returns price and quantity rows for one item, or for all items, limited to a single
        /// stock, sale type and fiscal year; a zero stockRef or fiscalYears stands for the
        /// configured default.
        /// </summary>
        public List<ViewModelItemPriceQuantity> GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef(object id, int sale, int fiscalYears, int stockRef)
        {
            // The configuration is fetched on every call, so a changed default stock or fiscal
            // year applies to the next call without caching.
            var sepsetting = Extensions.NornevelConfiguration.GetNornevelConfiguration();
            // Working copies let a zero argument be replaced while the parameter values stay as
            // passed.
            int _fiscalYears = fiscalYears;
            int _stockRef = stockRef;
            // Zero means no fiscal year was chosen, so fiscalYears 0 becomes
            // DefaultFiscalYearsRef, while fiscalYears 3 is used as it is; stockRef is treated the
            // same way against DefaultStockRef below.
            if (fiscalYears == 0)
            {
                _fiscalYears = sepsetting.DefaultFiscalYearsRef;
            }
            if (stockRef == 0)
            {
                _stockRef = sepsetting.DefaultStockRef;
            }
            // Dapper opens a closed connection for the query and closes it again afterwards, so no
            // explicit Open call is made here.
            SqlConnection sql = new(__connectionstring);
            List<ViewModelItemPriceQuantity> list = [];

            if (id != null)
            {
                // Only the item id travels as the @id parameter, as a string. Stock, sale type and
                // fiscal year are written into the SQL text as quoted literals. Because the WHERE
                // clause tests columns from the left-joined Stock, PriceNoteItem and
                // ItemStockSummary tables, an item without matching rows in all three is dropped
                // rather than returned with nulls. One item can still yield several rows, one for
                // each matching combination of property amount, summary and price note row.
                var query2 = sql.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (INV.Item.ItemID = @id) AND (INV.Stock.StockID = '" + _stockRef + "') AND (SLS.PriceNoteItem.SaleTypeRef = '" + sale + "') AND (INV.ItemStockSummary.FiscalYearRef = '" + _fiscalYears + "')", new { id = id?.ToString() }).ToList();
                // When nothing matches, nothing is added and the method returns an empty list
                // instead of null.
                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }
            else
            {
                // With no id, the same three filters run over every item, so the result can hold
                // rows for many items across the chosen stock, sale type and fiscal year.
                var query2 = sql.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10, INV.ItemStockSummary.FiscalYearRef FROM INV.Item LEFT OUTER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE (INV.Stock.StockID = '" + _stockRef + "') AND (SLS.PriceNoteItem.SaleTypeRef = '" + sale + "') AND (INV.ItemStockSummary.FiscalYearRef = '" + _fiscalYears + "')").ToList();
                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns price and quantity rows for the items of one sale group, matched on
        /// Item.SaleGroupRef, or for every item when id is null. Unlike the other methods, it does
        /// not select property amount columns or fiscal year, so the query leaves those view model
        /// properties unfilled.
        /// </summary>
        public List<ViewModelItemPriceQuantity> GetItemQuantityPriceByGroupingRef(object id)
        {
            // A new connection is created for each call, in the same way as the first method.
            SqlConnection sql = new(__connectionstring);
            List<ViewModelItemPriceQuantity> list = [];
            if (id != null)
            {
                // The only filter is the sale group, so rows from every stock, fiscal year and
                // sale type are returned together. An item in the group with no stock summary
                // still appears once, with null stock, unit and price columns, because every join
                // is a left outer join.
                var query2 = sql.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef WHERE  (INV.Item.SaleGroupRef = @id)", new { id = id?.ToString() }).ToList();
                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }
            else
            {
                // With no id and no WHERE clause, every item is returned. Each item yields one row
                // for each combination of its stock summary and price note rows, so the list can
                // be far larger than the item count.
                var query2 = sql.Query<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Stock.StockID FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.Item.ItemID = SLS.PriceNoteItem.ItemRef ").ToList();
                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns rows for the items whose CodingGroupRef equals id, or for every item when id is
        /// null, and adds PurchaseGroupRef and the ten property amounts to the columns.
        /// </summary>
        public async Task<List<ViewModelItemPriceQuantity>> GetItemQuantityPriceByGroupingCode(object id)
        {
            List<ViewModelItemPriceQuantity> list = [];
            if (id != null)
            {
                // The inner join on ItemPropertyAmount leaves out any item that has no property
                // row. Price notes are joined through ItemStockSummary.ItemRef, so an item without
                // a stock summary gets null price columns even if it has price notes. The id is
                // embedded as text with each single quote doubled, for example A'1 becomes 'A''1',
                // so the quote stays inside the literal.
                var query2 = await DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Item.PurchaseGroupRef, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10 FROM INV.Item INNER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef WHERE (INV.Item.CodingGroupRef = '" + (id?.ToString().Replace("'", "''")) + "')", Connection.SepiNornevel());

                // An empty result leaves the list empty; the caller always receives a list.
                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }
            else
            {
                // The null-id form keeps the same joins without any WHERE clause, so every item
                // that has a property row is returned, repeated for each summary and price note
                // match.
                var query2 = await DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Item.PurchaseGroupRef, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10 FROM INV.Item INNER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef", Connection.SepiNornevel());

                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }

            return list;
        }

        /// <summary>
        /// Combines the coding-group lookup with fiscal year, stock and sale type filters, and adds
        /// FiscalYearRef and StockRef to the selected columns. Unlike the first method, it does not
        /// substitute configured defaults, so the caller must supply the values it wants matched.
        /// </summary>
        public async Task<List<ViewModelItemPriceQuantity>> GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef(object id, int? fiscalYearRef, int? saleTypeRef, int? stockRef)
        {
            // The list is created before branching so both paths return the same instance type,
            // empty when no rows match.
            List<ViewModelItemPriceQuantity> list = [];

            if (id != null)
            {
                // A null fiscalYearRef, stockRef or saleTypeRef concatenates as an empty string,
                // giving a literal '' in that comparison. Filtering on columns from the
                // left-joined ItemStockSummary and PriceNoteItem tables drops every item that
                // lacks a summary for the given year and stock or a price note for the given sale
                // type.
                var query2 = await DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Item.PurchaseGroupRef, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.StockRef FROM INV.Item INNER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef WHERE (INV.Item.CodingGroupRef = '" + (id?.ToString().Replace("'", "''")) + "') AND (INV.ItemStockSummary.FiscalYearRef = '" + fiscalYearRef + "') AND (INV.ItemStockSummary.StockRef = '" + stockRef + "') AND (SLS.PriceNoteItem.SaleTypeRef = '" + saleTypeRef + "')", Connection.SepiNornevel());

                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }
            else
            {
                // Without an id, the year, stock and sale type filters apply across all items that
                // have a property row. This allows one call to list a whole stock for a fiscal
                // year and sale type.
                var query2 = await DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>("SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef, INV.Item.SaleGroupRef, INV.Item.PurchaseGroupRef, INV.ItemPropertyAmount.PropertyAmount1, INV.ItemPropertyAmount.PropertyAmount2, INV.ItemPropertyAmount.PropertyAmount3, INV.ItemPropertyAmount.PropertyAmount4, INV.ItemPropertyAmount.PropertyAmount5, INV.ItemPropertyAmount.PropertyAmount6, INV.ItemPropertyAmount.PropertyAmount7, INV.ItemPropertyAmount.PropertyAmount8, INV.ItemPropertyAmount.PropertyAmount9, INV.ItemPropertyAmount.PropertyAmount10, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.StockRef FROM INV.Item INNER JOIN INV.ItemPropertyAmount ON INV.Item.ItemID = INV.ItemPropertyAmount.ItemRef LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef LEFT OUTER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID LEFT OUTER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID LEFT OUTER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef WHERE (INV.ItemStockSummary.FiscalYearRef = '" + fiscalYearRef + "') AND (INV.ItemStockSummary.StockRef = '" + stockRef + "') AND (SLS.PriceNoteItem.SaleTypeRef = '" + saleTypeRef + "')", Connection.SepiNornevel());

                if (query2.Any())
                {
                    list.AddRange(query2);
                }
            }


            // The returned list holds the mapped rows in the order the database returned them,
            // since the query has no ORDER BY.
            return list;
        }
    }
}
