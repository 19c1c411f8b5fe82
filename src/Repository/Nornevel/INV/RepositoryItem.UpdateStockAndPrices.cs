/*
 * Replaces an inventory item's master row, all of its sale price rows and all of its stock summary
 * rows inside one SQL transaction, and reports the outcome as a string instead of throwing. The
 * item row is updated first. The item's price rows are then read, deleted and rebuilt from the
 * request, and its stock summary rows go through the same read, delete and reinsert steps. Row IDs
 * for new rows come from SettId.GetLastId and are passed to SettId.Set after each insert. Only the
 * path that writes every stock row reaches the commit.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using System;
using System.Data.SqlClient;
using System.Linq;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.INV
{
    public partial class RepositoryItem
    {
        /// <summary>
        /// Returns "Success" only after the commit; every other outcome is a string starting with
        /// "Application Error : ", so callers must inspect the text rather than catch exceptions.
        /// </summary>
        public string UpdateItemItemStockSummeryPriceNoteItem(ViewModelUpdateItem value)
        {
            // Declared outside the try so that finally can dispose it; if the constructor or Open
            // throws, it is null or unopened and the catch still returns a message.
            SqlConnection con = null;
            try
            {
                con = new SqlConnection(Connection.SepiNornevel());
                con.Open();
                // Every query below passes this transaction, so the update, deletes and inserts
                // either all become visible at the commit or none do.
                SqlTransaction tran = con.BeginTransaction();
                DynamicParameters parameter = new DynamicParameters();
                // Dapper strips a leading @ from parameter names, so "ItemID" and "@ItemID" both
                // bind to @ItemID in the query.
                parameter.Add("ItemID", value.Item.ItemID, null, null, null);
                // A null Type is stored as 1. For example, an item posted without a type is saved
                // with Type = 1.
                parameter.Add("@Type", value.Item.Type ?? 1, null, null, null);
                parameter.Add("@Code", value.Item.Code, null, null, null);
                parameter.Add("@Title", value.Item.Title, null, null, null);
                parameter.Add("@Title_En", value.Item.Title, null, null, null);
                parameter.Add("@BarCode", value.Item.BarCode, null, null, null);
                parameter.Add("@UnitRef", value.Item.UnitRef, null, null, null);
                parameter.Add("@TaxExempt", value.Item.TaxExempt, null, null, null);
                parameter.Add("@TaxExemptPurchase", value.Item.TaxExemptPurchase, null, null, null);
                parameter.Add("@Sellable", value.Item.Sellable, null, null, null);
                parameter.Add("@DefaultStockRef", value.Item.DefaultStockRef, null, null, null);
                parameter.Add("@PurchaseGroupRef", value.Item.PurchaseGroupRef, null, null, null);
                parameter.Add("@SaleGroupRef", value.Item.SaleGroupRef, null, null, null);
                parameter.Add("@IsActive", value.Item.IsActive, null, null, null);
                parameter.Add("@TaxRate", value.Item.TaxRate, null, null, null);
                parameter.Add("@DutyRate", value.Item.DutyRate, null, null, null);
                string updateItemQuery = "UPDATE [INV].[Item] SET [ItemID] = @ItemID,[Type] = @Type, [Code] = @Code, [Title] = @Title,[Title_En] = @Title_En,[BarCode] = @BarCode,[UnitRef] = @UnitRef,[TaxExempt] = @TaxExempt,[TaxExemptPurchase] = @TaxExemptPurchase,[Sellable] = @Sellable,[DefaultStockRef] = @DefaultStockRef,[PurchaseGroupRef] = @PurchaseGroupRef,[SaleGroupRef] = @SaleGroupRef,[IsActive] = @IsActive,[TaxRate] = @TaxRate,[DutyRate] = @DutyRate WHERE [ItemID] = @ItemID";
                // ExecuteScalar returns the first column of the first result row; an UPDATE
                // produces no result set, so a null result is the normal outcome and leads into
                // the rest of the method.
                var result = con.ExecuteScalar(updateItemQuery, parameter, tran);
                if (result == null)
                {
                    // Supplies DefaultCurrencyRef for every price row and DefaultFiscalYearsRef
                    // for every stock row; values sent in the request for these fields are not
                    // used.
                    var configNornevel = NornevelConfiguration.GetNornevelConfiguration();
                    string selectPricesQuery = "SELECT * FROM [SLS].[PriceNoteItem] WHERE ItemRef = @ItemRef";
                    // The existing price rows are buffered into a list before the delete, so their
                    // values are still in memory if a later insert has to restore them.
                    var pricesNoteItem = con.Query<PriceNoteItem>(selectPricesQuery, new { ItemRef = value.Item.ItemID }, tran, true, null, null).ToList();
                    string deletePricesQuery = "DELETE FROM [SLS].[PriceNoteItem] WHERE ItemRef = @ItemRef";
                    // Removes every price row of the item, so the request's PriceNoteItem list
                    // becomes the complete new set. An empty list leaves the item with no prices,
                    // and a null list throws inside the foreach, which the catch turns into an
                    // error string.
                    var deletePricesResult = con.ExecuteScalar(deletePricesQuery, new { ItemRef = value.Item.ItemID }, tran);
                    if (deletePricesResult == null)
                    {
                        foreach (var noteItem in value.PriceNoteItem)
                        {
                            // A fresh ID is fetched on each pass. With two price entries,
                            // GetLastId and Set run twice, once per inserted row, in that order.
                            int prceId = SettId.GetLastId("SLS.PriceNoteItem", "PriceNoteItemID", con, tran);
                            // PriceNoteRef is fixed to 1, both CanChange flags to 1 and
                            // AdditionRate to 0, whatever the request holds.
                            string insertPriceQuery = "INSERT INTO [SLS].[PriceNoteItem] (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount, CanChangeInvoiceFee, CanChangeInvoiceDiscount, AdditionRate) VALUES (@PriceNoteItemID, '1', @SaleTypeRef, @ItemRef, @UnitRef, @Fee, @CurrencyRef, @Discount, '1', '1','0')";
                            var insertPriceResult = con.ExecuteScalar(insertPriceQuery, new { PriceNoteItemID = prceId, noteItem.SaleTypeRef, ItemRef = value.Item.ItemID, noteItem.UnitRef, noteItem.Fee, CurrencyRef = configNornevel.DefaultCurrencyRef, noteItem.Discount }, tran);
                            // A non-null scalar from an INSERT means it returned a row. In that
                            // case the buffered price rows are re-inserted under their old IDs,
                            // and the method returns without committing.
                            if (insertPriceResult != null)
                            {
                                foreach (PriceNoteItem priceNote in pricesNoteItem)
                                {
                                    string restorePriceQuery = "INSERT INTO [SLS].[PriceNoteItem] (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount, CanChangeInvoiceFee, CanChangeInvoiceDiscount, AdditionRate) VALUES (@PriceNoteItemID, '1', @SaleTypeRef, @ItemRef, @UnitRef, @Fee, @CurrencyRef, @Discount, '1', '1','0')";
                                    con.ExecuteScalar(restorePriceQuery, new { PriceNoteItemID = priceNote.PriceNoteItemID, priceNote.SaleTypeRef, priceNote.ItemRef, priceNote.UnitRef, priceNote.Fee, CurrencyRef = configNornevel.DefaultCurrencyRef, priceNote.Discount }, tran);
                                }
                                return "Application Error : CantUpdatePriceNoteItem";
                            }

                            // Runs only after the insert succeeded, so the recorded ID always
                            // belongs to a row written in this transaction.
                            SettId.Set("SLS.PriceNoteItem", "PriceNoteItemID", prceId);
                        }

                        string selectStocksQuery = "SELECT * FROM [INV].[ItemStockSummary] WHERE ItemRef = @ItemRef";
                        // Buffered before the delete for the same reason as the price rows: it is
                        // the source for the restore loop below.
                        var stocksItemSummary = con.Query<ItemStockSummary>(selectStocksQuery, new { ItemRef = value.Item.ItemID }, tran, true, null, null).ToList();
                        string deleteStocksQuery = "DELETE FROM [INV].[ItemStockSummary] WHERE ItemRef = @ItemRef";
                        var deleteStocksResult = con.ExecuteScalar(deleteStocksQuery, new { ItemRef = value.Item.ItemID }, tran);
                        if (deleteStocksResult == null)
                        {
                            foreach (var itemStockSummary in value.ItemStockSummary)
                            {
                                int invId = SettId.GetLastId("INV.ItemStockSummary", "ItemStockSummaryID", con, tran);
                                // [Order] is fixed to 1 and both sale quantities to 0, so only
                                // stock, unit and input and output quantities come from the
                                // request.
                                string insertStockQuery = "INSERT INTO [INV].[ItemStockSummary] (ItemStockSummaryID, StockRef, ItemRef, UnitRef, InputQuantity, OutputQuantity, [Order], SaleQuantity, SaleWithReserveQuantity, FiscalYearRef) VALUES (@ItemStockSummaryID, @StockRef, @ItemRef, @UnitRef, @InputQuantity, @OutputQuantity, '1', '0', '0', @FiscalYearRef)";
                                var insertStockResult = con.ExecuteScalar(insertStockQuery, new { ItemStockSummaryID = invId, itemStockSummary.StockRef, ItemRef = value.Item.ItemID, itemStockSummary.UnitRef, itemStockSummary.InputQuantity, itemStockSummary.OutputQuantity, FiscalYearRef = configNornevel.DefaultFiscalYearsRef }, tran);
                                // On failure the previous stock rows are re-inserted and an error
                                // is returned. The price rows written above are reverted when the
                                // uncommitted transaction is rolled back.
                                if (insertStockResult != null)
                                {
                                    foreach (ItemStockSummary itemStock in stocksItemSummary)
                                    {
                                        string restoreStockQuery = "INSERT INTO [INV].[ItemStockSummary] (ItemStockSummaryID, StockRef, ItemRef, UnitRef, InputQuantity, OutputQuantity, [Order], SaleQuantity, SaleWithReserveQuantity, FiscalYearRef) VALUES (@ItemStockSummaryID, @StockRef, @ItemRef, @UnitRef, @InputQuantity, @OutputQuantity, '1', '0', '0', @FiscalYearRef)";
                                        con.ExecuteScalar(restoreStockQuery, new { ItemStockSummaryID = itemStock.ItemStockSummaryID, itemStock.StockRef, itemStock.ItemRef, itemStock.UnitRef, itemStock.InputQuantity, itemStock.OutputQuantity, FiscalYearRef = configNornevel.DefaultFiscalYearsRef }, tran);
                                    }
                                    return "Application Error : CantUpdateItemStockSummary";

                                }

                                // Mirrors the price loop: the ID is recorded only after its stock
                                // row was inserted.
                                SettId.Set("INV.ItemStockSummary", "ItemStockSummaryID", invId);
                            }
                            // Reached only when the item update, both deletes and every insert
                            // returned null, and it is the sole commit in the method.
                            tran.Commit();
                            return "Success";

                        }

                        // Reached when the stock DELETE returns a value; the price changes made so
                        // far stay uncommitted.
                        return "Application Error : CantUpdateItemStockSummary";
                    }

                    // Reached when the price DELETE returns a value, before any price row is
                    // inserted.
                    return "Application Error : CantUpdatePriceNoteItem";
                }
                // Reached when the item UPDATE returns a value; nothing else has been run on the
                // transaction yet.
                return "Application Error : CantUpdateItemTable";
            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message when one exists, since a wrapping
                // exception's own message is then replaced by the message beneath it.
                if (ex.InnerException != null)
                {
                    return "Application Error : " + ex.InnerException.Message;
                }
                return "Application Error : " + ex.Message;
            }
            finally
            {
                // Closing the connection rolls back a transaction that was not committed.
                con?.Dispose();
            }

        }
    }
}
