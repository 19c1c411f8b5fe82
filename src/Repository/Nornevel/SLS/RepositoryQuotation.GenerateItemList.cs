/*
 * Inserts the lines of a quotation into SLS.QuotationItem, one row per entry of
 * ViewModelMainQuotationItem, and reports the outcome as a status string instead of throwing. For
 * each entry it takes a key from SettId.GetLastId and resolves the item reference through
 * GetItemId. It then looks the item up by Code in INV.Item, binds a mostly fixed parameter set and
 * runs the insert through Dapper, and finally records the key with SettId.Set. A failing entry
 * triggers a delete by that key and the loop moves on, so rows inserted earlier in the same call
 * stay in place.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System.Data.SqlClient;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        /// <summary>
        /// Returns the status of the last entry handled, so a success on the final entry hides an
        /// earlier failure; an empty list returns the initial text and a null list yields the inner
        /// error text.
        /// </summary>
        public async Task<string> GenerateQuotationItemListByQuotationRef(ViewModelQuotationItemList item)
        {
            // Stays unchanged when the list is empty, because only the loop body and the catch
            // blocks assign it.
            string error = "Application Error NULL";
            try
            {
                ConfigNornevelConfiguration Configur;
                // Read once per call; its DefaultStockRef fills StockRef for entries that carry
                // none.
                Configur = Extensions.NornevelConfiguration.GetNornevelConfiguration();

                try
                {
                    

                    // Reading Count on a null list throws, which the catch below turns into "Error
                    // Can't Insert Quotation".
                    if (item.ViewModelMainQuotationItem.Count > 0)
                    {
                        // Numbers rows from 1 in list order; an entry that is skipped or fails
                        // still uses up its number, so entries A, B, C with B unknown are stored
                        // with RowID 1 and 3.
                        int row = 1;
                        foreach (var itm in item.ViewModelMainQuotationItem)
                        {
                            // The key is used as QuotationItemID directly and is written back
                            // through SettId.Set only after the insert succeeds; a skipped entry
                            // does not record it.
                            int _newQuotationItemID = SettId.GetLastId("SLS.QuotationItem", "QuotationItemId");
                            // The ItemRef column takes this resolved value, while the INV.Item
                            // lookup below matches on the entry's Code instead.
                            int itmRef = GetItemId(itm.ItemRef.ToString());

                            try
                            {
                                // Each amount that has an InBaseCurrency twin is bound to the same
                                // parameter for both columns, so Price 1200 fills Price and
                                // PriceInBaseCurrency with 1200, consistent with Rate fixed at 1.
                                // TracingRef, SecondaryQuantity, ProductPackRef and
                                // ProductPackQuantity are always NULL.
                                string queryop = "INSERT INTO [SLS].[QuotationItem] ( [QuotationItemID], [QuotationRef], " +
                                "[RowID], [ItemRef], [TracingRef], [StockRef], [Quantity], [SecondaryQuantity], [Fee], " +
                                "[Price], [PriceInBaseCurrency], [Discount], [DiscountInBaseCurrency], [PriceInfoDiscountRate], " +
                                "[CustomerDiscountRate], [Addition], [AdditionInBaseCurrency], [Tax], [TaxInBaseCurrency], [Duty], " +
                                "[DutyInBaseCurrency], [NetPriceInBaseCurrency], [Rate], [UsedQuantity], [Description], [Description_En], " +
                                "[PriceInfoPriceDiscount], [PriceInfoPercentDiscount], [CustomerDiscount], [ProductPackRef], [ProductPackQuantity], " +
                                "[AggregateAmountDiscountRate], [AggregateAmountPriceDiscount], [AggregateAmountPercentDiscount], " +
                                "[AdditionFactor_VatEffective], [AdditionFactorInBaseCurrency_VatEffective], [AdditionFactor_VatIneffective], [AdditionFactorInBaseCurrency_VatIneffective] ) VALUES ( @QuotationItemID, " +
                                "@QuotationRef, " +
                                "@RowID, " +
                                "@ItemRef, " +
                                "NULL, " +
                                "@StockRef, " +
                                "@Quantity, " +
                                "NULL, " +
                                "@Fee, " +
                                "@Price, " +
                                "@Price, " +
                                "@Discount, " +
                                "@Discount, " +
                                "@PriceInfoDiscountRate, " +
                                "@CustomerDiscountRate, " +
                                "@Addition, " +
                                "@Addition, " +
                                "@Tax, " +
                                "@Tax, " +
                                "@Duty, " +
                                "@Duty, " +
                                "@NetPrice, " +
                                "@Rate, " +
                                "@UsedQuantity, " +
                                "@Description, " +
                                "@Description_En, " +
                                "@PriceInfoPriceDiscount, " +
                                "@PriceInfoPercentDiscount, " +
                                "@CustomerDiscount, " +
                                "NULL, " +
                                "NULL, " +
                                "@AggregateAmountDiscountRate, " +
                                "@AggregateAmountPriceDiscount, " +
                                "@AggregateAmountPercentDiscount, " +
                                "@AdditionFactor_VatEffective, " +
                                "@AdditionFactorInBaseCurrency_VatEffective, " +
                                "@AdditionFactor_VatIneffective, " +
                                "@AdditionFactorInBaseCurrency_VatIneffective )";

                                using (SqlConnection _Connection = new(Connection.SepiNornevel()))
                                {
                                    string query = "SELECT * FROM [INV].[Item] Where Code = @Code";
                                    // Yields null when no item has this Code; the entry is then
                                    // skipped without an insert, yet the status below still
                                    // reports success.
                                    var itm_ = Dapper.SqlMapper.QueryFirstOrDefault<Item>(_Connection, query, new { Code = itm.Code }, null, null, null);

                                    if (itm_ != null)
                                    {

                                        var p = new DynamicParameters();
                                        p.Add("QuotationItemID", _newQuotationItemID, null, null, null);
                                        p.Add("QuotationRef", itm.QuotationRef, null, null, null);
                                        p.Add("RowID", row, null, null, null);
                                        p.Add("ItemRef", itmRef, null, null, null);
                                        // Items of Type 2 are stored without a stock; other items
                                        // use the entry's StockRef, or the configured default when
                                        // that is null.
                                        if (itm_.Type == 2)
                                            p.Add("StockRef", null, null, null, null);
                                        else
                                            p.Add("StockRef", itm.StockRef ?? Configur.DefaultStockRef, null, null, null);
                                        p.Add("Quantity", itm.Quantity, null, null, null);
                                        p.Add("Fee", itm.Fee, null, null, null);
                                        p.Add("Price", itm.Price, null, null, null);
                                        p.Add("Discount", itm.Discount, null, null, null);
                                        // The entry's Discount amount is also stored as
                                        // PriceInfoDiscountRate, while the other discount and
                                        // addition fields are fixed at 0.
                                        p.Add("PriceInfoDiscountRate", itm.Discount, null, null, null);
                                        p.Add("CustomerDiscountRate", 0, null, null, null);
                                        p.Add("Addition", 0, null, null, null);
                                        p.Add("Tax", itm.Tax, null, null, null);
                                        p.Add("Duty", itm.Duty, null, null, null);
                                        p.Add("NetPrice", itm.NetPrice, null, null, null);
                                        p.Add("Rate", 1, null, null, null);
                                        p.Add("UsedQuantity", 0, null, null, null);
                                        // Both description columns get the same fixed text
                                        // whatever the entry contains.
                                        p.Add("Description", "ثبت شده توسط نرم افزار", null, null, null);
                                        p.Add("Description_En", "ثبت شده توسط نرم افزار", null, null, null);
                                        p.Add("PriceInfoPriceDiscount", 0, null, null, null);
                                        p.Add("PriceInfoPercentDiscount", 0, null, null, null);
                                        p.Add("CustomerDiscount", 0, null, null, null);
                                        p.Add("AggregateAmountDiscountRate", 0, null, null, null);
                                        p.Add("AggregateAmountPriceDiscount", 0, null, null, null);
                                        p.Add("AggregateAmountPercentDiscount", 0, null, null, null);
                                        p.Add("AdditionFactor_VatEffective", 0, null, null, null);
                                        p.Add("AdditionFactorInBaseCurrency_VatEffective", 0, null, null, null);
                                        p.Add("AdditionFactor_VatIneffective", 0, null, null, null);
                                        p.Add("AdditionFactorInBaseCurrency_VatIneffective", 0, null, null, null);


                                        // Runs without a transaction, so each row is committed on
                                        // its own and is not rolled back by failures of later
                                        // entries.
                                        await _Connection.ExecuteAsync(sql: queryop, param: p, transaction: null, commandTimeout: null, commandType: null);
                                        SettId.Set("SLS.QuotationItem", "QuotationItemID", _newQuotationItemID);
                                    }
                                    // Set whether or not the item was found, so a skipped entry
                                    // still reports success.
                                    error = "Success Insert QuotationItem";
                                }
                            }
                            catch (Exception ex)
                            {
                                #region Delete Quotation
                                // Removes any row stored under the reserved key, which covers the
                                // case where the insert succeeded and SettId.Set then threw; the
                                // key is an int, so the concatenated text holds only digits.
                                string query_Quotation = "DELETE FROM [SLS].[QuotationItem] WHERE [QuotationItemID] = '" + _newQuotationItemID.ToString() + "'";
                                DapperEntities.ExecuteWitoutReturnAsync(query_Quotation, __connectionstring, null);

                                #endregion



                                // The loop continues after this, and a later successful entry
                                // overwrites this text.
                                error = "Error Can't Insert QuotationItem";
                            }

                            // Placed after the try/catch so failed entries advance the row number
                            // too.
                            row++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    error = "Error Can't Insert Quotation";
                }
            }
            catch (Exception ex)
            {
                // Catches failures from reading the configuration, before any row is touched.
                error = "Error Can't Insert Quotation";
            }

            return error;
        }
    }
}
