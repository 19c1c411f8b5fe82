/*
 * Rewrites an existing sales quotation and replaces all its item rows inside a single SQL
 * transaction. It works in a set order: check the request's header fields, resolve the customer
 * party and its address, resolve the modifying user, get a transaction number, then update the
 * header row. After that it saves the note, deletes the old items and inserts the new ones. Most
 * failures roll the transaction back and return an "Application Error" string, so callers must
 * check the returned text as well as catching exceptions. Success returns "QuotationId&Number".
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System.Data.SqlClient;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        /// <summary>
        /// Returns "QuotationId&amp;Number" after a commit. Otherwise it returns an error string,
        /// or throws when the failure happens outside the inner try block. Nothing is committed
        /// until every item row has been inserted, so a failure at any step leaves the quotation
        /// header and items as they were.
        /// </summary>
        public string UpdateCleanQuotationByQuotationRef(UpdateQuotationByQuotationRef item)
        {
            try
            {
                StackTrace stackTrace = new StackTrace(true);
                StackFrame frame = stackTrace.GetFrame(0);
                var lineNumber = frame.GetFileLineNumber();
                string methodName = frame.GetMethod().Name;
                var className = frame.GetMethod().ReflectedType;
                string result = "Application Error NULL";

                // One connection and one transaction carry every query below, including the SettId
                // calls, which are handed the same connection and transaction.
                using (SqlConnection connection = new SqlConnection(__connectionstring))
                {
                    connection.Open();
                    SqlTransaction sqlTransaction = connection.BeginTransaction();

                    {
                        // The configuration supplies the defaults used when the request leaves a
                        // value out: fiscal year, sale type, currency, user and stock.
                        var nornevelConfig = NornevelConfiguration.GetNornevelConfiguration();

                        try
                        {
                            // A customer must be identifiable by either a CustomerPartyRef or a
                            // usable CustomerPartyCode. A code of null, "", "NULL" or "null"
                            // counts as missing, so a request with neither is rejected before any
                            // SQL runs.
                            if (!item.CustomerPartyRef.HasValue && !(item.CustomerPartyCode != null
                    && item.CustomerPartyCode != "" && item.CustomerPartyCode != "NULL" && item.CustomerPartyCode != "null"))
                            {
                                result = "Application Error : CustomerPartyRef And CustomerPartyCode Is Null";
                                return result;
                            }
                            // Each header amount must be present. Returning here happens before
                            // anything is written, so there is nothing to undo.
                            if (!item.QuotationId.HasValue)
                            {
                                result = "Application Error : QuotationId Required";
                                return result;
                            }
                            if (!item.Addition.HasValue)
                            {
                                result = "Application Error : Addition Required";
                                return result;
                            }
                            if (!item.Discount.HasValue)
                            {
                                result = "Application Error : Discount Required";
                                return result;
                            }
                            if (!item.Duty.HasValue)
                            {
                                result = "Application Error : Duty Required";
                                return result;
                            }
                            if (!item.NetPrice.HasValue)
                            {
                                result = "Application Error : NetPrice Required";
                                return result;
                            }
                            if (!item.Price.HasValue)
                            {
                                result = "Application Error : Price Required";
                                return result;
                            }
                            if (!item.Tax.HasValue)
                            {
                                result = "Application Error : Tax Required";
                                return result;
                            }


                            // Resolves PartyAddressRef. A given address is kept only if it exists
                            // in GNR.PartyAddress. Otherwise the first address found for the
                            // customer party is used, and null is stored when the party has none.
                            if (item.PartyAddressRef.HasValue)
                            {
                                var queryCheckExistPartyAdd = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyAddressId = '" + item.PartyAddressRef + "')";
                                var resultCheckExistPartyAdd =
                                          connection.Query<ViewModelMainQuotation>(
                                              sql: queryCheckExistPartyAdd
                                              , transaction: sqlTransaction
                                              , buffered: true).FirstOrDefault();

                                // The address exists, so the id read back is the same one the
                                // request sent.
                                if (resultCheckExistPartyAdd != null) { item.PartyAddressRef = resultCheckExistPartyAdd.PartyAddressRef; }
                                else
                                {
                                    var queryPartyAdd = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = '" + item.CustomerPartyRef + "')";
                                    var resultranPartyAdd =
                                              connection.Query<ViewModelMainQuotation>(
                                                  sql: queryPartyAdd
                                                  , transaction: sqlTransaction
                                                  , buffered: true).FirstOrDefault();

                                    if (resultranPartyAdd != null) { item.PartyAddressRef = resultranPartyAdd.PartyAddressRef; }
                                    else { item.PartyAddressRef = null; }
                                }
                            }
                            else
                            {
                                // When only a customer code was supplied, the party id is looked
                                // up through the ACC.DL code. QueryFirstOrDefault leaves it null
                                // when no DL row has that code.
                                if (!item.CustomerPartyRef.HasValue)
                                {
                                    var queryParty = "SELECT GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE (ACC.DL.Code = @Code)";
                                    item.CustomerPartyRef = connection.QueryFirstOrDefault<int?>(
                                        sql: queryParty
                                        , param: new { Code = item.CustomerPartyCode }
                                        , transaction: sqlTransaction);

                                }
                                // Takes the first address row returned for the customer party,
                                // whether it was given or just resolved. No ordering is applied,
                                // so the database decides which row counts as first when a party
                                // has several.
                                var queryPartyAdd = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = '" + item.CustomerPartyRef + "')";
                                var resultranPartyAdd =
                                          connection.Query<ViewModelMainQuotation>(
                                              sql: queryPartyAdd
                                              , transaction: sqlTransaction
                                              , buffered: true).FirstOrDefault();

                                if (resultranPartyAdd != null) { item.PartyAddressRef = resultranPartyAdd.PartyAddressRef; }
                                else { item.PartyAddressRef = null; }
                            }

                            #region Creator



                            // A positive Creator is confirmed against FMK.[User]. If no user
                            // matches, item.Creator keeps the value sent in the request.
                            if ((item.Creator != null && item.Creator > 0))
                            {
                                var getCreator = connection.QueryFirstOrDefault<GenerateQuotationByCode>(
                                     "SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserId = '" + item.Creator + "')"
                                     , transaction: sqlTransaction);

                                if (getCreator != null) { item.Creator = getCreator.Creator; }
                            }

                            // This runs after the Creator check, so a user found by UserName equal
                            // to Email replaces any Creator value. For example, Creator 5 and an
                            // Email matching user 9 result in LastModifier 9.
                            if (!string.IsNullOrEmpty(item.Email))
                            {
                                var getloginName = connection.QueryFirstOrDefault<GenerateQuotationByCode>(
                                     "SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @UserName)"
                                     , param: new { UserName = item.Email }
                                     , transaction: sqlTransaction);

                                if (getloginName != null) { item.Creator = getloginName.Creator; }
                            }
                            #endregion



                            int number = 0;
                            // The number is used only in the success string, and only when the
                            // request carries no Number of its own. Fiscal year and sale type fall
                            // back to the configured defaults, as they do for the header below.
                            number = SettId.GetNumberTrans("[SLS].[Quotation]", item.FiscalYearRef ?? nornevelConfig.DefaultFiscalYearsRef, null, item.SaleTypeRef ?? nornevelConfig.DefaultSaleTypeRef, "SG.Sales.InvoiceManagement.Common.QuotationRow", connection, sqlTransaction);
                            Random randomSerialNumber = new Random();
                            // When GetNumberTrans yields 0, a random value from 10000 up to 999989
                            // takes its place. Random.Next excludes its upper bound.
                            if (number == 0) { number = randomSerialNumber.Next(10000, 999990); }



                            // Matches a party by DL code or by PartyId and takes the first row. If
                            // the code and ref point to different parties, the one the database
                            // returns first becomes the quotation's customer. A null code is sent
                            // as "".
                            VMParty VMparty = connection.QueryFirstOrDefault<VMParty>(
                                  "SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where ACC.DL.Code = @Code OR GNR.Party.PartyId = '" + item.CustomerPartyRef + "'", param: new { Code = item.CustomerPartyCode ?? "" }, transaction: sqlTransaction);

                            // With no matching party, the branch at the end of this block rolls
                            // back and reports the code and ref that were tried.
                            if (VMparty != null)
                            {
                                var quotation = new Quotation();
                                quotation.QuotationId = item.QuotationId.Value;
                                quotation.SaleTypeRef = item.SaleTypeRef ?? nornevelConfig.DefaultSaleTypeRef;
                                quotation.Addition = item.Addition;
                                // Every InBaseCurrency value is copied from its plain amount
                                // because the rate is fixed at 1 and the currency is the
                                // configured default.
                                quotation.AdditionInBaseCurrency = item.Addition;
                                quotation.Closed = false;
                                quotation.CurrencyRef = nornevelConfig.DefaultCurrencyRef;
                                quotation.CustomerPartyRef = VMparty.PartyId;
                                quotation.DeliveryLocationRef = 1;
                                quotation.Discount = item.Discount;
                                quotation.DiscountInBaseCurrency = item.Discount;
                                quotation.Duty = item.Duty;
                                quotation.DutyInBaseCurrency = item.Duty;
                                quotation.FiscalYearRef = item.FiscalYearRef ?? nornevelConfig.DefaultFiscalYearsRef;
                                // DateTime.Now is local server time, not UTC.
                                quotation.LastModificationDate = DateTime.Now;
                                // Falls back to the configured default user when neither Creator
                                // nor Email resolved a user.
                                quotation.LastModifier = item.Creator ?? nornevelConfig.DefaultUserRef;
                                quotation.NetPrice = item.NetPrice;
                                quotation.NetPriceInBaseCurrency = item.NetPrice.GetValueOrDefault();
                                quotation.PartyAddressRef = item.PartyAddressRef;
                                quotation.PaymentRef = null;
                                quotation.Price = item.Price.GetValueOrDefault();
                                quotation.PriceInBaseCurrency = item.Price.GetValueOrDefault();
                                // String concatenation treats a null part as empty. For example,
                                // Name "Ana" with a null LastName gives "Ana " with a trailing
                                // space.
                                quotation.CustomerRealName = VMparty.Name + " " + VMparty.LastName;
                                quotation.CustomerRealName_En = VMparty.Name + " " + VMparty.LastName;
                                quotation.Rate = 1;
                                quotation.ReceiptRef = null;
                                quotation.Tax = item.Tax;
                                quotation.TaxInBaseCurrency = item.Tax;
                                quotation.Version = 1;
                                quotation.AdditionFactorInBaseCurrency_VatEffective = 0;
                                quotation.AdditionFactorInBaseCurrency_VatIneffective = 0;
                                quotation.AdditionFactor_VatEffective = 0;
                                quotation.AdditionFactor_VatIneffective = 0;

                                // DynamicParameters built from the object exposes each public
                                // property as an @-parameter. Only the names used in the UPDATE
                                // text matter.
                                var cmd = new DynamicParameters(quotation);

                                // The base-currency columns are filled from the same parameters as
                                // their plain columns, and NetPriceInBaseCurrency is filled from
                                // @NetPrice. The WHERE on QuotationId means a missing quotation
                                // updates 0 rows.
                                var UpdateQuotation = "UPDATE [SLS].[Quotation] SET [CustomerPartyRef] = @CustomerPartyRef, [CustomerRealName] = @CustomerRealName, [CustomerRealName_En] = @CustomerRealName_En, [SaleTypeRef] = @SaleTypeRef, [PartyAddressRef] = @PartyAddressRef, [CurrencyRef] = @CurrencyRef, [DeliveryLocationRef] = @DeliveryLocationRef, [Price] = @Price, [PriceInBaseCurrency] = @Price, [Discount] = @Discount, [DiscountInBaseCurrency] = @Discount, [Addition] = @Addition, [AdditionInBaseCurrency] = @Addition, [Tax] = @Tax, [TaxInBaseCurrency] = @Tax, [Duty] = @Duty, [DutyInBaseCurrency] = @Duty, [NetPriceInBaseCurrency] = @NetPrice, [LastModifier] = @LastModifier, [LastModificationDate] = @LastModificationDate, [Closed] = @Closed, [FiscalYearRef] = @FiscalYearRef WHERE [QuotationId] = @QuotationId";

                                var resultUpdate =
                                connection.Execute(
                                    sql: UpdateQuotation
                                    , param: cmd
                                    , transaction: sqlTransaction);

                                // Execute returns the number of rows changed, so a positive count
                                // is the path where the header was written. Otherwise the call
                                // rolls back with the "Cant Update" text.
                                if (resultUpdate > 0)
                                {
                                    // The note is written only for a non-empty Description that is
                                    // not the literal "null" or "NULL". Without one, the stored
                                    // note is left unchanged.
                                    if (item.Description?.Length > 0 && item.Description != "" && item.Description != "null" && item.Description != "NULL")
                                    {
                                        // QueryFirstOrDefault<int?> maps the first selected
                                        // column, ExtraDataID, and ignores the other three.
                                        var query = "SELECT ExtraDataID, EntityRef, EntityTypeName, Note FROM FMK.ExtraData WHERE (EntityRef = '" + item.QuotationId + "') AND (EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation')";
                                        var ExtraDataID = connection.QueryFirstOrDefault<int?>(
                                                             sql: query,
                                                             transaction: sqlTransaction);

                                        var viewModelExtraData = new ViewModelExtraData()
                                        {
                                            Note = item.Description
                                        };
                                        var cmdviewModelExtraData = new DynamicParameters(viewModelExtraData);

                                        var UpdateExtraData = "UPDATE [FMK].[ExtraData] SET [Note] = @Note WHERE ExtraDataID = '" + ExtraDataID + "'";
                                        connection.ExecuteScalar<object>(
                                            sql: UpdateExtraData
                                            , param: cmdviewModelExtraData
                                            , transaction: sqlTransaction);

                                    }


                                    // The item list cannot be empty. An empty or null list reaches
                                    // the else branch, which rolls back the header update as well.
                                    if (item.QuotationItem?.Count > 0)
                                    {
                                        // All old rows are deleted before the new ones are
                                        // validated. A later validation failure rolls this delete
                                        // back too, so the old items survive.
                                        connection.Execute(
                                            sql: "DELETE FROM [SLS].[QuotationItem] WHERE [QuotationRef] = @QuotationRef"
                                            , param: new { QuotationRef = item.QuotationId }
                                            , transaction: sqlTransaction);

                                        // RowID restarts at 1 for each save and goes up only after
                                        // a row is inserted. For example, three items get RowIDs
                                        // 1, 2 and 3.
                                        var CoundRowId = 1;
                                        foreach (var itemsales in item.QuotationItem)
                                        {
                                            // An item needs either an ItemRef or a code other than
                                            // null, "", "null" or "NULL". The rollback undoes both
                                            // the header update and the delete.
                                            if (!itemsales.ItemRef.HasValue && (itemsales.Code == ""
                                                || itemsales.Code == null
                                                || itemsales.Code == "null"
                                                || itemsales.Code == "NULL"))
                                            {
                                                sqlTransaction.Rollback();
                                                connection.Close();
                                                result = "Application Error : ItemRef Or ItemCode Required";
                                                return result;
                                            }

                                            // Each required item amount is checked in turn. The
                                            // first missing one rolls back everything and returns
                                            // its message.
                                            if (!itemsales.Quantity.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Quantity Required"; return result; }
                                            if (!itemsales.Fee.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Fee Required"; return result; }
                                            if (!itemsales.Price.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Price Required"; return result; }
                                            if (!itemsales.Discount.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Discount Required"; return result; }
                                            if (!itemsales.Addition.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Addition Required"; return result; }
                                            if (!itemsales.Tax.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Tax Required"; return result; }
                                            if (!itemsales.Duty.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Tax Required"; return result; }
                                            if (!itemsales.NetPrice.HasValue) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : NetPrice Required"; return result; }
                                            // A Description longer than 255 characters rejects the
                                            // whole save. A null Description passes, because
                                            // ?.Length yields null and the comparison is false.
                                            if (itemsales.Description?.Length > 255) { sqlTransaction.Rollback(); connection.Close(); result = "Application Error : Description Required"; return result; }

                                            // A TracingRef of 0 is stored as null, so 0 and no
                                            // tracing are treated the same.
                                            if (itemsales.TracingRef == 0) { itemsales.TracingRef = null; }

                                            // A new QuotationItemID is taken for each row, through
                                            // the same connection and transaction as the insert.
                                            int QuotationItemId = SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", connection, sqlTransaction, 1);
                                            try
                                            {
                                                // Looks up the item by id or by code. With a null
                                                // ItemRef only the code can match. If both are given
                                                // and match different items, the first row returned
                                                // is used.
                                                ViewItem CheckItemExist =
                                                              connection.QueryFirstOrDefault<ViewItem>(
                                                                  "SELECT ItemID,Type,UnitsRatio FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code"
                                                                  , param: new { Code = itemsales.Code, ItemID = itemsales.ItemRef }
                                                                  , transaction: sqlTransaction);

                                                if (CheckItemExist != null)
                                                {
                                                    // When the item has a positive UnitsRatio, the
                                                    // entered quantity is kept as SecondaryQuantity and
                                                    // Quantity is scaled by the ratio. For example, 3
                                                    // entered with ratio 12 stores SecondaryQuantity 3
                                                    // and Quantity 36. Without a ratio,
                                                    // SecondaryQuantity is null.
                                                    if (CheckItemExist != null && CheckItemExist.UnitsRatio > 0)
                                                    {
                                                        itemsales.SecondaryQuantity = itemsales.Quantity;
                                                        itemsales.Quantity = itemsales.Quantity * decimal.Parse((CheckItemExist.UnitsRatio ?? 1).ToString());
                                                    }
                                                    else { itemsales.SecondaryQuantity = null; }


                                                    #region ViewmodelBaseSaleItem
                                                    // Amounts are rounded to whole units with
                                                    // Math.Round's default midpoint rule, which rounds
                                                    // halves to the even neighbour. For example, 12.5
                                                    // becomes 12 and 13.5 becomes 14. Quantity and Fee
                                                    // are not rounded. StockRef falls back from the item
                                                    // value to the configured default and then to 1.
                                                    var quotationItem = new DataModelQuotationItem()
                                                    {
                                                        QuotationItemID = QuotationItemId,
                                                        QuotationRef = item.QuotationId ?? 1,
                                                        RowID = CoundRowId,
                                                        ItemRef = CheckItemExist.ItemID,
                                                        Quantity = itemsales.Quantity ?? 1,
                                                        SecondaryQuantity = itemsales.SecondaryQuantity,
                                                        Description = itemsales.Description,
                                                        Fee = itemsales.Fee ?? 1,
                                                        Addition = Math.Round(itemsales.Addition ?? 0),
                                                        AdditionFactorInBaseCurrency_VatEffective = 0,
                                                        AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                        AdditionFactor_VatEffective = 0,
                                                        AdditionFactor_VatIneffective = 0,
                                                        AdditionInBaseCurrency = Math.Round(itemsales.Addition ?? 0),
                                                        AggregateAmountDiscountRate = 0,
                                                        AggregateAmountPercentDiscount = 0,
                                                        AggregateAmountPriceDiscount = 0,
                                                        CustomerDiscount = itemsales.CustomerDiscount ?? 0,
                                                        CustomerDiscountRate = itemsales.CustomerDiscountRate ?? 0,
                                                        Description_En = itemsales.Description,
                                                        Discount = Math.Round(itemsales.Discount ?? 0),
                                                        DiscountInBaseCurrency = Math.Round(itemsales.Discount ?? 0),
                                                        DutyInBaseCurrency = Math.Round(itemsales.Duty ?? 0),
                                                        Duty = Math.Round(itemsales.Duty ?? 0),
                                                        IsAggregateDiscountInvoiceItem = false,
                                                        IsReadyForProductOrder = false,
                                                        NetPriceInBaseCurrency = Math.Round(itemsales.NetPrice ?? 0),
                                                        Price = Math.Round(itemsales.Price ?? 0),
                                                        PriceInBaseCurrency = Math.Round(itemsales.Price ?? 0),
                                                        PriceInfoDiscountRate = 0,
                                                        PriceInfoPercentDiscount = 0,
                                                        PriceInfoPriceDiscount = 0,
                                                        Rate = 1,
                                                        Tax = Math.Round(itemsales.Tax ?? 0),
                                                        TaxInBaseCurrency = Math.Round(itemsales.Tax ?? 0),
                                                        UsedQuantity = 0,
                                                        TracingRef = itemsales.TracingRef ?? null,
                                                        StockRef = itemsales.StockRef ?? nornevelConfig?.DefaultStockRef ?? 1,
                                                        ProductPackRef = null,
                                                        DiscountQuotationItemRef = null,
                                                        ProductPackQuantity = null,
                                                    };
                                                    #endregion

                                                    var cmdquotationItem = new DynamicParameters(quotationItem);
                                                    // For items of Type 2, the explicit Add calls
                                                    // replace the StockRef and SecondaryQuantity values
                                                    // taken from quotationItem, so those rows are
                                                    // inserted with null in both columns.
                                                    if (CheckItemExist.Type == 2)
                                                    {
                                                        cmdquotationItem.Add("StockRef", null);
                                                        cmdquotationItem.Add("SecondaryQuantity", null);
                                                    }


                                                    var insertquotationItem = "INSERT INTO [SLS].[QuotationItem] ([QuotationItemID] ,[QuotationRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[SecondaryQuantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[CustomerDiscountRate] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[UsedQuantity] ,[Description] ,[Description_En]  ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[ProductPackRef] ,[ProductPackQuantity] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[IsAggregateDiscountInvoiceItem] ,[IsReadyForProductOrder]) VALUES (@QuotationItemID ,@QuotationRef ,@RowID ,@ItemRef ,@TracingRef ,@StockRef ,@Quantity ,@SecondaryQuantity ,@Fee ,@Price ,@PriceInBaseCurrency ,@Discount ,@DiscountInBaseCurrency ,@PriceInfoDiscountRate ,@CustomerDiscountRate ,@Addition ,@AdditionInBaseCurrency ,@Tax ,@TaxInBaseCurrency ,@Duty ,@DutyInBaseCurrency ,@NetPriceInBaseCurrency ,@Rate ,@UsedQuantity ,@Description ,@Description_En  ,@PriceInfoPriceDiscount ,@PriceInfoPercentDiscount ,@CustomerDiscount ,@ProductPackRef ,@ProductPackQuantity ,@AggregateAmountDiscountRate ,@AggregateAmountPriceDiscount ,@AggregateAmountPercentDiscount ,@AdditionFactor_VatEffective ,@AdditionFactorInBaseCurrency_VatEffective ,@AdditionFactor_VatIneffective ,@AdditionFactorInBaseCurrency_VatIneffective ,@IsAggregateDiscountInvoiceItem ,@IsReadyForProductOrder)";

                                                    var resultinsertquotationItem =
                                                    connection.Execute(
                                                        sql: insertquotationItem
                                                        , param: cmdquotationItem
                                                        , transaction: sqlTransaction);
                                                }
                                                else
                                                {
                                                    // When no item matches the id or code, the whole
                                                    // save is rolled back, including rows already
                                                    // inserted in this loop.
                                                    sqlTransaction.Rollback();
                                                    connection.Close();
                                                    result = "Application Error : Item Not Found";
                                                    return result;
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                // The rollback happens before the rethrow. The catch
                                                // at the end of the outer try then finds
                                                // sqlTransaction.Connection null and skips a second
                                                // rollback. It returns, not throws, "Application
                                                // Error : Application Error : " followed by the
                                                // message.
                                                sqlTransaction.Rollback();
                                                connection.Close();
                                                if (ex.InnerException != null)
                                                {
                                                    throw new Exception("Application Error : " + ex.InnerException.Message);
                                                }

                                                throw new Exception("Application Error : " + ex.Message);
                                            }


                                            // Only inserted rows reach this line, because every
                                            // failure path above returns or throws.
                                            CoundRowId = CoundRowId + 1;

                                        }
                                        // The commit makes the header update, the note, the delete
                                        // and all inserts take effect together.
                                        sqlTransaction.Commit();
                                        connection.Close();
                                        // For example, QuotationId 42 with no Number in the
                                        // request and a generated number of 1057 gives "42&1057".
                                        result = item.QuotationId + "&" + (item.Number ?? number);
                                        return result;
                                    }
                                    else
                                    {
                                        // With no items to insert, the header update is undone so
                                        // the quotation is not left without rows.
                                        sqlTransaction.Rollback();
                                        connection.Close();
                                        result = "Application Error : QuotationItem Not Count";
                                        return result;
                                    }
                                }
                                else
                                {
                                    // Reached when the UPDATE changed no rows, which means no
                                    // quotation has this QuotationId.
                                    sqlTransaction.Rollback();
                                    connection.Close();
                                    result = "Application Error : Quotation Cant Update : " + item.CustomerPartyCode + "-" + item.CustomerPartyRef;
                                    return result;
                                }
                            }
                            else
                            {
                                // The party lookup found no row for either the code or the ref.
                                sqlTransaction.Rollback();
                                connection.Close();
                                result = "Application Error : Party Not Found : " + item.CustomerPartyCode + "-" + item.CustomerPartyRef;
                                return result;
                            }
                        }
                        catch (Exception ex)
                        {
                            // SqlTransaction.Connection becomes null once the transaction is
                            // committed or rolled back. The check stops a second Rollback when an
                            // inner path already rolled back before throwing.
                            if (sqlTransaction.Connection != null) { sqlTransaction.Rollback(); }
                            connection.Close();
                            // Exceptions raised inside the transaction become a returned error
                            // string, not a thrown exception.
                            result = "Application Error : " + ex.Message;
                            return result;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // This catch handles failures outside the inner try, such as opening the
                // connection, starting the transaction or loading the configuration. It rethrows
                // with the inner exception's message when there is one, so callers receive the
                // underlying cause's text rather than the wrapper's.
                if (ex.InnerException != null)
                {
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
        }
    }
}
