/*
 * Creates an inventory item together with its sale prices and per-warehouse stock rows, and
 * separately updates the fee of an existing price row. GenerateItemPriceQuantity runs in a fixed
 * order: it inserts the item, then one price row for each priced entry, then one item-stock row
 * for each warehouse. After each successful insert it records the new id through SettId.Set. If a
 * later step fails, it deletes the rows it already wrote for the item. It reports the outcome as a
 * string: "id&code" on success, or text beginning "Application Error :" on failure.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;
using static Dapper.SqlMapper;
using ItemStock = LorviVan.Model.Nornevel.ItemStock;
using ViewModelStock = LorviVan.Model.Nornevel.Stock;
using ViewModelSettings = LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Repository.Nornevel.INV
{
    public partial class RepositoryItem()
    {
        /// <summary>
        /// Read once, when the instance is created, and shared by every call of
        /// GenerateItemPriceQuantity on that instance.
        /// </summary>
        private string __connectionstring = Connection.SepiNornevel();
        /// <summary>
        /// Returns a string rather than throwing, so callers have to test the text. For example,
        /// "57&amp;10006" means item 57 was created with code 10006; anything starting with
        /// "Application Error" means the item was not kept.
        /// </summary>
        public async Task<string> GenerateItemPriceQuantity(ViewItem items, List<ViewPriceNoteItem> price)
        {
            try
            {
                SqlConnection con = new SqlConnection(__connectionstring);
                string message = "Success";


                // The config supplies the default stock, the creating user and the currency, so
                // nothing can be written without it.
                ViewModelSettings.ConfigNornevelConfiguration config = NornevelConfiguration.GetNornevelConfiguration();
                if (config == null)
                {
                    return "Application Error : Config Null";
                }
                // The id comes from SettId and is only recorded with SettId.Set after the item
                // insert passes its checks.
                int _newItemID = SettId.GetLastId("INV.Item", "ItemID");

                {
                    string l;
                    // Takes the largest numeric code and adds one, so codes 10001 and 10005 give
                    // 10006. Non-numeric codes are left out by ISNUMERIC.
                    string m = @"SELECT MAX(CAST(CODE AS INT)) + 1 AS Code FROM INV.ITEM WHERE ISNUMERIC(CODE) = 1";
                    l = con.ExecuteScalar<string>(m);
                    // The literal strings "null" and "NULL" count as missing, as well as a real
                    // null. If the table has no numeric code, MAX yields NULL and the code falls
                    // back to "10001".
                    if (items.Code == "null" || items.Code == "NULL" || items.Code == null)
                    {
                        items.Code = l ?? "10001";
                    }
                }

                string query_item = @"INSERT INTO [INV].[Item] ( ItemID, Type, Code, Title, Title_En, UnitRef, IsUnitRatioConstant, CanHaveTracing, IsPricingBasedOnTracing, TaxExempt, TaxExemptPurchase, Sellable, BarCode, DefaultStockRef, Creator, CreationDate, LastModifier, LastModificationDate, Version, IsActive, TaxRate, DutyRate, SerialTracking, SaleGroupRef, PurchaseGroupRef ) VALUES ( @ItemID, @Type, @Code, @Title, @Title_En, @UnitRef, @IsUnitRatioConstant, @CanHaveTracing, @IsPricingBasedOnTracing, @TaxExempt, @TaxExemptPurchase, @Sellable, @BarCode, @DefaultStockRef, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @Version, @IsActive, @TaxRate, @DutyRate, @SerialTracking, @SaleGroupRef, @PurchaseGroupRef )";
                // The item is written with fixed flags: unit ratio constant, no tracing, not tax
                // exempt, version 1 and active. Title and Title_En both come from the same
                // converted Title. If this insert throws, the exception skips the inner catch and
                // reaches the outer one, which returns the message without deleting anything.
                message = con.ExecuteScalar<string>(query_item, new
                {
                    ItemID = _newItemID,
                    Type = items.Type ?? 1,
                    Code = items.Code,
                    Title = items.Title.ArabicConvertor(),
                    Title_En = items.Title.ArabicConvertor(),
                    UnitRef = items.UnitRef,
                    IsUnitRatioConstant = 1,
                    CanHaveTracing = 0,
                    IsPricingBasedOnTracing = 0,
                    TaxExempt = 0,
                    TaxExemptPurchase = 0,
                    Sellable = items.Sellable,
                    BarCode = items.BarCode,
                    DefaultStockRef = items.DefaultStockRef ?? config.DefaultStockRef,
                    Creator = config.DefaultUserRef,
                    CreationDate = DateTime.Now,
                    LastModifier = config.DefaultUserRef,
                    LastModificationDate = DateTime.Now,
                    Version = 1,
                    IsActive = true,
                    TaxRate = items.TaxRate,
                    DutyRate = items.DutyRate,
                    SerialTracking = items.SerialTracking,
                    SaleGroupRef = items.SaleGroupRef == null ? null : items.SaleGroupRef,
                    PurchaseGroupRef = items.PurchaseGroupRef == null ? null : items.PurchaseGroupRef,
                });
                try
                {
                    // A returned value containing "Cannot" or "Error" is treated as a failure,
                    // just like an exception. The item row is removed so the id is not recorded.
                    if ((message != null && message.Contains("Cannot")) || (message != null && message.Contains("Error")))
                    {

                        string query_delete_item = "Delete From INV.Item Where ItemID = '" + _newItemID.ToString() + "'";

                        var res = con.ExecuteScalar(query_delete_item);
                        return "Application Error : Cannot Insert Item Because : " + message;
                    }
                    else
                    {
                        // The id is recorded in SettId only after the item insert is accepted.
                        SettId.Set("INV.Item", "ItemID", _newItemID);
                    }
                }

                catch (Exception ex)
                {
                    // An exception raised while checking the result or recording the id also
                    // removes the item row.
                    string query_delete_item = "Delete From INV.Item Where ItemID = '" + _newItemID.ToString() + "'";

                    var res = con.ExecuteScalar(query_delete_item);
                    return "Application Error : Cannot Insert Item Because : " + ex.Message;
                }

                //Manage PriceNote

                foreach (var p in price)
                {
                    // Entries with a Fee of zero or less are skipped, so an item may end up with
                    // no price rows at all.
                    if (p.Fee > 0)
                    {
                        int _newPriceNoteItemID = SettId.GetLastId("SLS.PriceNoteItem", "PriceNoteItemID");

                        // Each row is tied to price note 1, with invoice fee and discount changes
                        // allowed and an addition rate of 0. A missing SaleTypeRef is stored as 0.
                        string query_price = "INSERT INTO [SLS].[PriceNoteItem] (PriceNoteItemID, PriceNoteRef, SaleTypeRef, ItemRef, UnitRef, Fee, CurrencyRef, Discount, CanChangeInvoiceFee, CanChangeInvoiceDiscount, AdditionRate) VALUES (@PriceNoteItemID, '1', @SaleTypeRef, @ItemRef, @UnitRef, @Fee, @CurrencyRef, @Discount, '1', '1','0')";
                        try
                        {
                            message = await con.ExecuteScalarAsync<string>(query_price, new
                            {
                                PriceNoteItemID = _newPriceNoteItemID,
                                SaleTypeRef = p.SaleTypeRef ?? 0,
                                ItemRef = _newItemID,
                                UnitRef = p.UnitRef,
                                Fee = p.Fee,
                                CurrencyRef = config.DefaultCurrencyRef,
                                Discount = p.Discount
                            });
                            // On a failure text, both this price row and the item row are deleted
                            // before returning.
                            if ((message != null && message.Contains("Cannot")) || (message != null && message.Contains("Error")))
                            {

                                string query_delete_item = "Delete From INV.Item Where ItemID = '" + _newItemID.ToString() + "'";
                                
                                string query_delete_PriceNoteItem = "Delete From SLS.PriceNoteItem Where PriceNoteItemID = '" + _newPriceNoteItemID.ToString() + "'";

                                var resPriceNoteItem = con.ExecuteScalar(query_delete_PriceNoteItem);
                                var res = con.ExecuteScalar(query_delete_item);
                                return "Application Error : Cannot Insert PriceNoteItem Because : " + message;
                            }
                            else
                            {
                                // Each price row id is recorded right after its own insert, before
                                // the next entry takes a new id.
                                SettId.Set("SLS.PriceNoteItem", "PriceNoteItemID", _newPriceNoteItemID);
                            }
                        }
                        catch (Exception)
                        {
                            // Removes every price row written for the new item, not only the
                            // current one, and then removes the item itself.
                            string query_delete_item = "Delete From SLS.PriceNoteItem Where ItemRef = '" + _newItemID.ToString() + "'";

                            var res = con.ExecuteScalar(query_delete_item);
                            con.ExecuteScalar("Delete From INV.Item Where ItemID = @ItemID", new { ItemID = _newItemID });
                            return "Application Error : Cannot Insert PriceNoteItem Because : " + message;
                        }
                    }
                }

                //Manage ItemStock
                string queryStock = "SELECT * FROM INV.Stock";
                // Every warehouse in INV.Stock gets an item-stock row, so the number of rows
                // written equals the number of warehouses.
                List<ViewModelStock> listStock = con.Query<ViewModelStock>(queryStock).ToList();
                foreach (ViewModelStock act in listStock)
                {
                    try
                    {

                        // Rows that already exist for this item and warehouse are left alone, so
                        // no second row is inserted for them.
                        string sqlst = @"SELECT * FROM INV.ItemStock WHERE ItemRef = '" + _newItemID.ToString() + "' AND StockRef = '" + act.StockID.ToString() + "'";
                        // A fresh id is requested on every pass, even when the existence check
                        // below finds a row and no insert takes place.
                        int netItemStockID = SettId.GetLastId("INV.ItemStock", "ItemStockID");
                        ItemStock ItemStockCheck = con.QueryFirstOrDefault<ItemStock>(sqlst);
                        if (ItemStockCheck == null)
                        {
                            var dynamicItemStockParameters = new DynamicParameters(
                                new ItemStock
                                {
                                    ItemStockID = netItemStockID,
                                    ItemRef = _newItemID,
                                    StockRef = act.StockID,
                                    Version = 1
                                });


                            string queryStockRoom = @"INSERT INTO [INV].[ItemStock] ([ItemStockID] ,[ItemRef] ,[StockRef] ,[Version]) VALUES (@ItemStockID ,@ItemRef ,@StockRef ,@Version)";
                            string messageStockRoom = con.ExecuteScalar<string>(queryStockRoom, dynamicItemStockParameters);


                            // On a failure text only the item row is deleted here. The error text
                            // appended is message, which comes from the earlier statements, not
                            // messageStockRoom.
                            if ((messageStockRoom != null && messageStockRoom.Contains("Cannot")) || (messageStockRoom != null && messageStockRoom.Contains("Error")))
                            {
                                string query_delete_item = "Delete From INV.Item Where ItemID = '" + _newItemID.ToString() + "'";

                                var res = con.ExecuteScalar(query_delete_item);
                                return "Application Error : Cannot Insert ItemStock Because : " + message;
                            }
                            else
                            {
                                SettId.Set("INV.ItemStock", "ItemStockID", netItemStockID);
                            }
                        }

                    }
                    catch (Exception)
                    {
                        // Cleanup runs in dependency order: stock rows first, then price rows,
                        // then the item.
                        con.ExecuteScalar("Delete From INV.ItemStock Where ItemRef = @ItemRef", new { ItemRef = _newItemID });
                        con.ExecuteScalar("Delete From SLS.PriceNoteItem Where ItemRef = @ItemRef", new { ItemRef = _newItemID });
                        string query_delete_item = "Delete From INV.Item Where ItemID = '" + _newItemID.ToString() + "'";

                        var res = con.ExecuteScalar(query_delete_item);
                        return "Application Error : Cannot Insert ItemStock Because : " + message;
                    }
                }

                //Return Value
                return _newItemID.ToString() + "&" + items.Code;
            }
            catch (Exception EX)
            {
                // When an inner exception exists, its message is returned in preference to the
                // outer one.
                if (EX.InnerException != null)
                {
                    return "Application Error : " + EX.InnerException.Message;
                }
                return "Application Error : " + EX.Message;
            }
        }



        /// <summary>
        /// Returns the number of rows updated. The result is 0 when no price row matches the item,
        /// unit and sale type.
        /// </summary>
        public async Task<int> RepositoryUpdatePriceNoteItem(int itemRef, int? saletypeRef, int? unitRef, decimal price)
        {
            ViewModelSettings.ConfigNornevelConfiguration config = NornevelConfiguration.GetNornevelConfiguration();
            // A null sale type or unit is replaced by the configured default before matching.
            var paramPrice = new ViewModelPriceNoteItemNew { Fee = price, ItemRef = itemRef, SaleTypeRef= saletypeRef ?? config.DefaultSaleTypeRef, UnitRef=unitRef ?? config.DefaultUnitRef };
            var dynamicParameters = new DynamicParameters(paramPrice);
            // The SET values are the same as the WHERE keys, so only Fee actually changes on the
            // matched rows.
            var sql = @"UPDATE [SLS].[PriceNoteItem] SET [SaleTypeRef] = @SaleTypeRef, [ItemRef] = @ItemRef, [UnitRef] = @UnitRef, [Fee] = @Fee WHERE [ItemRef] = @ItemRef and [UnitRef] = @UnitRef and [SaleTypeRef] = @SaleTypeRef";
            // Unlike GenerateItemPriceQuantity, this method opens its own connection and disposes
            // it when the method ends.
            using var connection = new SqlConnection(Connection.SepiNornevel());
            var result = await connection.ExecuteAsync(sql, dynamicParameters);
            return result;
        }
    }
}
