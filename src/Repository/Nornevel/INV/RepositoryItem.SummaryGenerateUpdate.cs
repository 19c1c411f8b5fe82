/*
 * Reads inventory items joined with their stock summaries from the Nornevel connection, and
 * inserts or updates rows of INV.Item, all through the Database.DapperEntities helpers. Each read
 * turns its object arguments into strings in a DynamicParameters bag, runs one fixed SQL statement
 * and returns a list that is never null, even when no row matches. GenerateItem takes a new key
 * from SettId, inserts the row, and records that key back with SettId.Set only after the insert
 * reports success. Failures in GenerateItem come back as text rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dapper;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using static LorviVan.Controllers.GenerateItemController;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;

namespace LorviVan.Repository.Nornevel.INV
{
    public partial class RepositoryItem
    {
        /// <summary>
        /// Returns item rows joined with stock summary, unit, stock and price note data as
        /// ViewModelItemPriceQuantity objects. When id is given, the rows come from one item and
        /// are paged with skip and take.
        /// </summary>
        public async Task<List<ViewModelItemPriceQuantity>> GetItemQuantityPriceFull(object id, int take, int skip)
        {
            List<ViewModelItemPriceQuantity> itemlist = new List<ViewModelItemPriceQuantity>();

            // A null id selects the unfiltered query below, so every item that passes the joins is
            // returned.
            if (id != null)
            {
                // The INNER JOINs on Unit, Stock and PriceNoteItem compare ItemStockSummary
                // columns, so an item with no summary row is dropped even though the first join is
                // a LEFT OUTER JOIN. Each summary row is repeated once per matching price note
                // item: an item with 2 summary rows and 3 price note items yields 6 rows.
                var parms = new DynamicParameters();
                // The id is sent as a string whatever its runtime type, and the database converts
                // it for the comparison with ItemID.
                parms.Add("@id", id.ToString());
                // Skip and Take run on the sequence returned by the helper, not in SQL, so all
                // matching rows are read before paging. The query has no ORDER BY, so pages follow
                // whatever order the database returns. For example, skip = 10 and take = 5 gives
                // rows 11 to 15 of that order.
                var item = (await Database.DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>(
                    "SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.StockID, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef INNER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID INNER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID INNER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef WHERE  INV.Item.ItemID = @id"
                    , Connection.SepiNornevel(), parms)).Skip(skip).Take(take).ToList();
                if (item.Any())
                {
                    itemlist.AddRange(item);
                }
            }
            else
            {
                // No parameters are passed because this statement has no placeholders.
                var item = (await Database.DapperEntities.ReturnListQuery<ViewModelItemPriceQuantity>(
                    "SELECT INV.Item.ItemID, INV.Item.Code, INV.Item.Title, INV.Item.BarCode, INV.Item.UnitRef, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.Unit.UnitID, INV.Unit.Title AS UnitTitle, INV.Stock.StockID, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.PriceNoteItem.Fee, SLS.PriceNoteItem.Discount, SLS.PriceNoteItem.SaleTypeRef FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef INNER JOIN INV.Unit ON INV.ItemStockSummary.UnitRef = INV.Unit.UnitID INNER JOIN INV.Stock ON INV.ItemStockSummary.StockRef = INV.Stock.StockID INNER JOIN SLS.PriceNoteItem ON INV.ItemStockSummary.ItemRef = SLS.PriceNoteItem.ItemRef"
                    , Connection.SepiNornevel(), null)).ToList();
                if (item.Any())
                {
                    itemlist.AddRange(item);
                }
            }

            // An empty list means no id match, or no item that survives the inner joins.
            return itemlist;
        }
        /// <summary>
        /// Returns item rows joined with their summary rows for one item, one fiscal year and one
        /// unit. The code argument is compared with ItemID, not with the Code column. Dapper maps
        /// each selected column by name onto Model.Nornevel.Item.
        /// </summary>
        public async Task<List<Model.Nornevel.Item>> GetItemSummaryByFiscalYearsByItemCode(object code, object years,object unitref)
        {
            var parms = new DynamicParameters();
            // A null argument is sent as a null parameter. Under SQL Server's default null
            // comparison, `= NULL` is never true, so any null argument gives an empty list.
            parms.Add("@code", code?.ToString());
            parms.Add("@years", years?.ToString());
            parms.Add("@unitref", unitref?.ToString());
            // The WHERE clause tests ItemStockSummary columns, so an item with no summary row
            // cannot match and is left out. An item with several summary rows in the same year and
            // unit, for example one per stock, comes back once per row.
            var item = (await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Item>(
                "SELECT      INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.TracingRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.UnitRef " +
                "FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef WHERE (INV.Item.ItemID = @code) " +
                "AND (INV.ItemStockSummary.FiscalYearRef = @years) AND (INV.ItemStockSummary.UnitRef = @unitref)"
                , Connection.SepiNornevel(), parms)).ToList();
            // Both branches give a non-null list, so callers can enumerate the result without a
            // null check.
            return item.Any() ? item : new List<Model.Nornevel.Item>();
        }
        /// <summary>
        /// Returns every item that has at least one summary row in the given fiscal year, repeated
        /// once per such row. Items with no summary row in that year are excluded by the filter on
        /// FiscalYearRef.
        /// </summary>
        public async Task<List<Model.Nornevel.Item>> GetItemSummaryByFiscalYears(object years)
        {
            var parms = new DynamicParameters();
            parms.Add("@years", years?.ToString());
            var item = (await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Item>(
                "SELECT      INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.TracingRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.UnitRef " +
                "FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef WHERE  " +
                "(INV.ItemStockSummary.FiscalYearRef = @years)"
                , Connection.SepiNornevel(), parms)).ToList();
            return item.Any() ? item : new List<Model.Nornevel.Item>();
        }

        /// <summary>
        /// Returns one item and all of its summary rows, across every fiscal year, unit and stock.
        /// The filter touches only INV.Item, so an item with no summary row still comes back once,
        /// with its summary columns null. An unknown id gives an empty list.
        /// </summary>
        public async Task<List<Model.Nornevel.Item>> GetItemSummaryByItemId(object id)
        {
            var parms = new DynamicParameters();
            parms.Add("@id", id?.ToString());
            var item = (await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Item>(
                "SELECT      INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.TracingRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.UnitRef " +
                "FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef WHERE      (INV.Item.ItemID = @id)"
                , Connection.SepiNornevel(), parms)).ToList();
            return item.Any() ? item : new List<Model.Nornevel.Item>();
        }

        /// <summary>
        /// Runs the same query as GetItemSummaryByItemId and returns the rows unchanged. No summing
        /// happens here, so any totals must be worked out by the caller from the returned rows.
        /// </summary>
        public async Task<List<Model.Nornevel.Item>> GetItemSummaryByItemIdSum(object id)
        {
            var parms = new DynamicParameters();
            parms.Add("@id", id?.ToString());
            var item = (await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Item>(
                "SELECT      INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.TracingRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.UnitRef " +
                "FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef WHERE      (INV.Item.ItemID = @id)"
                , Connection.SepiNornevel(), parms)).ToList();
            return item.Any() ? item : new List<Model.Nornevel.Item>();
        }
        /// <summary>
        /// Also runs the same item-by-id query and returns the rows ungrouped. Grouping by unit or
        /// stock is left to whoever reads the list.
        /// </summary>
        public async Task<List<Model.Nornevel.Item>> GetItemUnitStockGrouping(object id)
        {
            var parms = new DynamicParameters();
            parms.Add("@id", id?.ToString());
            var item = (await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Item>(
                "SELECT      INV.Item.ItemID, INV.Item.Type, INV.Item.Code, INV.Item.Title, INV.Item.Title_En, INV.Item.BarCode, INV.Item.SecondaryUnitRef, INV.Item.SaleUnitRef, INV.Item.IsUnitRatioConstant, INV.Item.UnitsRatio, INV.Item.MinimumAmount, INV.Item.MaximumAmount, INV.Item.CanHaveTracing, INV.Item.TracingCategoryRef, INV.Item.IsPricingBasedOnTracing, INV.Item.TaxExempt, INV.Item.TaxExemptPurchase, INV.Item.Sellable, INV.Item.DefaultStockRef, INV.Item.PurchaseGroupRef, INV.Item.SaleGroupRef, INV.Item.CompoundBarcodeRef, INV.Item.ItemCategoryRef, INV.Item.Creator, INV.Item.CreationDate, INV.Item.LastModifier, INV.Item.LastModificationDate, INV.Item.Version, INV.Item.IsActive, INV.Item.AccountSLRef, INV.Item.TaxRate, INV.Item.DutyRate, INV.Item.CodingGroupRef, INV.Item.SerialTracking, INV.Item.IranCode, INV.Item.Weight, INV.Item.Volume, INV.ItemStockSummary.StockRef, INV.ItemStockSummary.ItemRef, INV.ItemStockSummary.TracingRef, INV.ItemStockSummary.InputQuantity, INV.ItemStockSummary.OutputQuantity, INV.ItemStockSummary.Quantity, INV.ItemStockSummary.SaleQuantity, INV.ItemStockSummary.SaleWithReserveQuantity, INV.ItemStockSummary.FiscalYearRef, INV.ItemStockSummary.UnitRef " +
                "FROM INV.Item LEFT OUTER JOIN INV.ItemStockSummary ON INV.Item.ItemID = INV.ItemStockSummary.ItemRef AND INV.Item.ItemID = INV.ItemStockSummary.ItemRef WHERE      (INV.Item.ItemID = @id)"
                , Connection.SepiNornevel(), parms)).ToList();
            return item.Any() ? item : new List<Model.Nornevel.Item>();
        }
        /// <summary>
        /// Creates a new INV.Item row from the view model. It returns the new ItemID as text on
        /// success. On failure it returns a message starting with "Application Error : ".
        /// </summary>
        public string GenerateItem(ViewModelItemGenerate values)
        {
            try
            {
                // Supplies the fallback unit, stock and user references used while building args.
                var config = NornevelConfiguration.GetNornevelConfiguration();
                // The new key comes from SettId, not from the database, and is written explicitly
                // into ItemID.
                var id = SettId.GetLastId("INV.Item", "ItemID");
                // Type, unit, sale unit and default stock fall back to the values from the Nornevel
                // configuration when the caller leaves them null. Creator and LastModifier always
                // come from the configured default user.
                var args = new Model.Nornevel.Item
                {
                    ItemID = (id),
                    Type = values.Type ?? 1,
                    Code = values.Code,
                    Title = values.Title.ArabicConvertor(),
                    BarCode = values.BarCode,
                    UnitRef = values.UnitRef ?? config.DefaultUnitRef,
                    Sellable = true,
                    UnitsRatio = 1,
                    TaxExempt = false,
                    TaxRate = values.TaxRate,
                    TaxExemptPurchase = false,
                    DefaultStockRef = values.DefaultStockRef ?? config.DefaultStockRef,
                    SaleUnitRef = values.SaleUnitRef ?? config.DefaultUnitRef,
                    PurchaseGroupRef = values.PurchaseGroupRef,
                    SaleGroupRef = values.SaleGroupRef,
                    IsActive = true,
                    CanHaveTracing = false,
                    DutyRate =0,
                    IranCode = values.IranCode,
                    CreationDate = DateTime.Now,
                    LastModificationDate = DateTime.Now,
                    Creator = config.DefaultUserRef,
                    LastModifier = config.DefaultUserRef,
                    IsPricingBasedOnTracing = false,
                    IsUnitRatioConstant = false,
                    MinimumAmount = 0,
                    MaximumAmount = 0,
                    Version = 1,
                    SerialTracking = false,
                    Title_En = values.Title.ArabicConvertor()

                };
                // Dapper turns each public property of args into a parameter. Only the names that
                // appear in the INSERT statement below are written to the table.
                var para = new DynamicParameters(args);
                // The code treats a null scalar from the helper as a successful insert. Any other
                // value is reported as an error.
                object answer = Database.DapperEntities.ExecuteReturnScalar<object>("INSERT INTO [INV].[Item] ([ItemID] ,[Type] ,[Code] ,[Title] ,[Title_En] ,[IsUnitRatioConstant] ,[CanHaveTracing] ,[IsPricingBasedOnTracing] ,[TaxExempt] ,[TaxExemptPurchase] ,[Sellable] ,[DefaultStockRef] ,[PurchaseGroupRef] ,[SaleGroupRef] ,[Creator] ,[CreationDate] ,[LastModifier],[UnitRef] ,[LastModificationDate] ,[Version] ,[IsActive] ,[TaxRate] ,[DutyRate] ,[SerialTracking]) " +
                    "VALUES (@ItemID, @Type, @Code, @Title, @Title_En, @IsUnitRatioConstant, @CanHaveTracing, @IsPricingBasedOnTracing, @TaxExempt, @TaxExemptPurchase, @Sellable, @DefaultStockRef, @PurchaseGroupRef, @SaleGroupRef, @Creator, @CreationDate, @LastModifier,@UnitRef, @LastModificationDate, @Version, @IsActive, @TaxRate, @DutyRate, @SerialTracking)"
                    , Connection.SepiNornevel(), para);



                // SettId.Set runs only here, after success. A failed insert or an exception
                // therefore leaves the stored key unchanged.
                if (answer == null)
                {
                    SettId.Set("INV.Item", "ItemID", id);
                    return (id.ToString());
                }
                else
                {
                    // Returns the non-null scalar as part of the message, and does not record the
                    // key.
                    return ("Application Error : "+answer);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and returned as text, so callers must tell success from
                // failure by checking for the "Application Error : " prefix.
                return ("Application Error : "+ex.Message);
            }
        }
        /// <summary>
        /// Overwrites the listed columns of the INV.Item row whose ItemID equals value.ItemID.
        /// Columns that are not in the SET list, such as Creator, LastModificationDate and Version,
        /// keep their stored values. Because the method is async void, callers cannot await it or
        /// observe when the update finishes.
        /// </summary>
        public async void UpdateItem(ViewItem value)
        {
            var parms = new DynamicParameters();
            // Dapper accepts parameter names with or without the leading @, so this parameter
            // still binds to @ItemID in the SQL.
            parms.Add("ItemID", value.ItemID);
            // Type is always set to 1, whatever the stored item had.
            parms.Add("@Type", "1");
            parms.Add("@Code", value.Code);
            parms.Add("@Title", value.Title);
            // Title_En receives the raw Title. GenerateItem, by contrast, passes both titles
            // through ArabicConvertor.
            parms.Add("@Title_En", value.Title);
            parms.Add("@BarCode", value.BarCode);
            parms.Add("@UnitRef", value.UnitRef);
            parms.Add("@TaxExempt", value.TaxExempt);
            parms.Add("@TaxExemptPurchase", value.TaxExemptPurchase);
            parms.Add("@Sellable", value.Sellable);
            parms.Add("@DefaultStockRef", value.DefaultStockRef);
            parms.Add("@PurchaseGroupRef", value.PurchaseGroupRef);
            parms.Add("@SaleGroupRef", value.SaleGroupRef);
            parms.Add("@IsActive", value.IsActive);
            parms.Add("@TaxRate", value.TaxRate);
            parms.Add("@DutyRate", value.DutyRate);

            // ItemID is assigned its own value, so the key does not change. If no row has that
            // ItemID, the statement changes nothing.
            var setPrice = await Database.DapperEntities.ExecuteReturnScalarQuery<string>(
                "UPDATE [INV].[Item] " +
                "SET [ItemID] = @ItemID,[Type] = @Type, [Code] = @Code, [Title] = @Title,[Title_En] = @Title_En,[BarCode] = @BarCode,[UnitRef] = @UnitRef,[TaxExempt] = @TaxExempt,[TaxExemptPurchase] = @TaxExemptPurchase,[Sellable] = @Sellable,[DefaultStockRef] = @DefaultStockRef," +
                "[PurchaseGroupRef] = @PurchaseGroupRef,[SaleGroupRef] = @SaleGroupRef,[IsActive] = @IsActive,[TaxRate] = @TaxRate,[DutyRate] = @DutyRate " +
                "WHERE [ItemID] = @ItemID", Connection.SepiNornevel(), parms);




        }
    }
}
