/*
 * Updates an existing sales quotation header and replaces all of its item rows inside one SQL
 * Server transaction, and returns a status string instead of throwing for input problems. The
 * request is checked for required header fields first. It then resolves the customer party, the
 * party address and the modifying user, and updates the header row. On success it stores the
 * description in FMK.ExtraData, deletes the old items and inserts the new ones, each with a fresh
 * id from the SettId helper. One connection and the transaction transSale are passed to every
 * query, and the request object is changed in place as values are resolved. Failures after the
 * header update roll back before returning an "Application Error :" message, so the header and its
 * items commit together or not at all.
 */
using System.Data.SqlClient;
using Dapper;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.SLS
{

    public partial class RepositoryQuotation
    {

        /// <summary>
        /// On success the result is "QuotationId&amp;Number", so quotation 42 with number 1005
        /// gives "42&amp;1005". Validation and lookup failures return a string starting with
        /// "Application Error :". Exceptions are caught and rethrown in the catch block below.
        /// </summary>
        public async Task<string> SaveQuotation(UpdateQuotationByQuotationRef item)
        {
            // Each call opens its own connection from __connectionstring, and the using block
            // disposes it at the end of the call.
            using (var conSale = new SqlConnection(__connectionstring))
            {
                // m carries the message for whichever exit path is taken; each path assigns it and
                // returns it at once.
                string m = "";
                try
                {
                    // A connection built on the line above starts closed, so this branch opens it
                    // before the transaction is begun.
                    if (conSale.State == System.Data.ConnectionState.Closed)
                        await conSale.OpenAsync();

                    // The transaction starts before the first lookup, and every later command
                    // passes transSale. SqlClient rejects commands on a connection with an open
                    // transaction unless they are enlisted in it, and enlisting lets each lookup
                    // see this call's uncommitted writes.
                    var transSale = await conSale.BeginTransactionAsync();
                    // The configuration supplies fallback ids for sale type, currency, fiscal
                    // year, user and stock. Because it is read with ?., a null configuration makes
                    // each fallback drop to the literal 1.
                    var NORNEVELConfiguration = LorviVan.Extensions.NornevelConfiguration.GetNornevelConfiguration();


                    // The customer must come either as a ref or as a code that is neither empty
                    // nor one of the placeholder literals listed. For example, code "string" with
                    // no ref is rejected here before anything is written.
                    if (!item.CustomerPartyRef.HasValue && (string.IsNullOrEmpty(item.CustomerPartyCode) || item.CustomerPartyCode == "" || item.CustomerPartyCode == "NULL" || item.CustomerPartyCode == "null" || item.CustomerPartyCode == "string" || item.CustomerPartyCode == "STING"))
                    {
                        m = "Application Error : CustomerPartyRef And CustomerPartyCode Is Null";
                        return m;
                    }


                    // The header checks run in this order and the first missing value decides the
                    // message. Number, Addition, Discount, Duty, NetPrice, Price and Tax must all
                    // be present, even though the model below still has ?? fallbacks for some of
                    // them.
                    if (!item.QuotationId.HasValue)
                    {
                        m = "Application Error : QuotationId Required";
                        return m;
                    }

                    if (!item.Number.HasValue)
                    {
                        m = "Application Error : Number Required";
                        return m;
                    }
                    if (!item.Addition.HasValue)
                    {
                        m = "Application Error : Addition Required";
                        return m;
                    }
                    if (!item.Discount.HasValue)
                    {
                        m = "Application Error : Discount Required";
                        return m;
                    }
                    if (!item.Duty.HasValue)
                    {
                        m = "Application Error : Duty Required";
                        return m;
                    }
                    if (!item.NetPrice.HasValue)
                    {
                        m = "Application Error : NetPrice Required";
                        return m;
                    }
                    if (!item.Price.HasValue)
                    {
                        m = "Application Error : Price Required";
                        return m;
                    }
                    if (!item.Tax.HasValue)
                    {
                        m = "Application Error : Tax Required";
                        return m;
                    }
                    // A code with no ref is turned into a PartyId through ACC.DL joined to
                    // GNR.Party on DLRef. If nothing matches, the ref stays null. The party query
                    // further down uses the same join and code, so it also finds nothing, and the
                    // call ends with "Party Not Found".
                    if (!item.CustomerPartyRef.HasValue && !string.IsNullOrWhiteSpace(item.CustomerPartyCode))
                        item.CustomerPartyRef = conSale.QueryFirstOrDefault<int?>("SELECT TOP (1) P.PartyId FROM ACC.DL D INNER JOIN GNR.Party P ON D.DLId = P.DLRef WHERE D.Code = @Code", new { Code = item.CustomerPartyCode }, transSale);


                    // The given address id is kept when that GNR.PartyAddress row exists;
                    // otherwise the customer's first address is used, or null if it has none. For
                    // example, a missing id 9 for a party with addresses 3 and 5 yields one of
                    // them; TOP (1) has no ORDER BY, so which one is not fixed. A null id makes
                    // the EXISTS test false, so the party's address is used.
                    item.PartyAddressRef = conSale.QueryFirstOrDefault<int?>("SELECT TOP (1) CASE WHEN EXISTS ( SELECT 1 FROM GNR.PartyAddress WHERE PartyAddressId = @PartyAddressId ) THEN @PartyAddressId ELSE ( SELECT TOP (1) PartyAddressId FROM GNR.PartyAddress WHERE PartyRef = @PartyRef ) END", new
                    {
                        PartyAddressId = item.PartyAddressRef,
                        PartyRef = item.CustomerPartyRef
                    }, transSale);


                    // The query selects the same UserID it filters on. A found user therefore
                    // leaves Creator at the value it already has, and an unknown id is left
                    // untouched as well.
                    if (item.Creator.HasValue && item.Creator.Value > 0)
                    {
                        var creator = conSale.QueryFirstOrDefault<GenerateQuotationByCode>("SELECT UserID AS Creator FROM FMK.[User] WHERE (UserId = @UserId)", new
                        {
                            UserId = item.Creator
                        }, transSale);

                        if (creator != null)

                            item.Creator = creator.Creator;
                    }


                    // A usable Email, meaning non-blank and not a placeholder literal, replaces
                    // Creator with the user whose UserName matches it. Because this runs after the
                    // id check, a matching email wins over a Creator id. An email with no match
                    // leaves Creator unchanged.
                    if (!String.IsNullOrEmpty(item.Email?.Trim()) && item.Email?.Trim() != "" && item.Email?.Trim() != " " && item.Email?.Trim() != "null" && item.Email?.Trim() != "NULL" && item.Email?.Trim() != "string" && item.Email?.Trim() != "STRING")
                    {
                        var resultuser = conSale.QueryFirstOrDefault<GenerateQuotationByCode>(@"SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @Username)", new
                        {
                            Username = item.Email,
                        }, transSale);

                        if (resultuser != null)
                            item.Creator = resultuser.Creator;
                    }

                    // A missing Date becomes today's date with the time stripped, so the header
                    // model below reads a value rather than its own fallback.
                    item.Date ??= DateTime.Now.Date;


                    // The party is matched by id or by DL code, and QueryFirstOrDefault takes the
                    // first row returned. The quotation's CustomerPartyRef is taken from this row,
                    // not from the request, and the row's name fields feed CustomerRealName.
                    var resCustomerParty = conSale.QueryFirstOrDefault<LorviVan.Model.Nornevel.VMParty>("SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where GNR.Party.PartyId = @PartyId OR ACC.DL.Code = @Code", new
                    {
                        PartyId = item.CustomerPartyRef,
                        Code = item.CustomerPartyCode
                    }, transSale);


                    // A missing party ends the call at the else branch; every step after this
                    // block requires that the header update succeeded.
                    if (resCustomerParty != null)
                    {

                        // Request values fall back to configuration and then to 1. Closed,
                        // DeliveryLocationRef and Rate are fixed values. CustomerRealName joins
                        // Name and LastName with one space, so "Ana" and "Ruiz" give "Ana Ruiz",
                        // and a null LastName leaves a trailing space.
                        var model2 = new Model.Nornevel.Quotation
                        {
                            QuotationId = item.QuotationId
                            , SaleTypeRef = item.SaleTypeRef ?? NORNEVELConfiguration?.DefaultSaleTypeRef ?? 1
                            , Addition = item.Addition
                            , AdditionInBaseCurrency = item.AdditionInBaseCurrency ?? item.Addition
                            , Closed = false
                            , CurrencyRef = item.CurrencyRef ?? NORNEVELConfiguration?.DefaultCurrencyRef ?? 1
                            , CustomerPartyRef = resCustomerParty.PartyId
                            , Date = item.Date ?? DateTime.Now.Date
                            , DeliveryLocationRef = 1
                            , Discount = item.Discount
                            , DiscountInBaseCurrency = item.DiscountInBaseCurrency ?? item.Discount
                            , Duty = item.Duty
                            , DutyInBaseCurrency = item.DutyInBaseCurrency ?? item.Duty
                            , ExpirationDate = item.Date ?? DateTime.Now.Date.AddDays(1)
                            , FiscalYearRef = item.FiscalYearRef ?? NORNEVELConfiguration?.DefaultFiscalYearsRef ?? 1
                            , LastModificationDate = System.DateTime.Now
                            , LastModifier = item.Creator ?? NORNEVELConfiguration?.DefaultUserRef ?? 1
                            , NetPrice = item.NetPrice
                            , NetPriceInBaseCurrency = item.NetPrice ?? 0
                            , Number = item.Number ?? 0
                            , PartyAddressRef = item.PartyAddressRef
                            , PaymentRef = null
                            , Price = item.Price ?? 0
                            , PriceInBaseCurrency = item.PriceInBaseCurrency ?? item.Price ?? 0
                            , CustomerRealName = $"{resCustomerParty.Name} {resCustomerParty.LastName}"
                            , CustomerRealName_En = $"{resCustomerParty.Name} {resCustomerParty.LastName}"
                            , Rate = 1
                            , ReceiptRef = null
                            , Tax = item.Tax
                            , TaxInBaseCurrency = item.TaxInBaseCurrency ?? item.Tax
                            , Version = 1
                            , AdditionFactorInBaseCurrency_VatEffective = 0
                            , AdditionFactorInBaseCurrency_VatIneffective = 0
                            , AdditionFactor_VatEffective = 0
                            , AdditionFactor_VatIneffective = 0
                            , Description = item.Description ?? ""
                        };

                        // DynamicParameters built from the model expose each property as a
                        // parameter of the same name, which the @ names in the UPDATE below rely
                        // on.
                        var conbbb = new Dapper.DynamicParameters(model2);
                        // Each InBaseCurrency column is written from the same parameter as its
                        // plain column. For example, Price 500 writes 500 to both Price and
                        // PriceInBaseCurrency, and NetPriceInBaseCurrency takes @NetPrice.
                        var res = "UPDATE [SLS].[Quotation] SET "
                                          + "[CustomerPartyRef] = @CustomerPartyRef, "
                                          + "[CustomerRealName] = @CustomerRealName, "
                                          + "[CustomerRealName_En] = @CustomerRealName_En, "
                                          + "[SaleTypeRef] = @SaleTypeRef, "
                                          + "[PartyAddressRef] = @PartyAddressRef, "
                                          + "[Number] = @Number, "
                                          + "[Date] = @Date, "
                                          + "[ExpirationDate] = @ExpirationDate, "
                                          + "[CurrencyRef] = @CurrencyRef, "
                                          + "[DeliveryLocationRef] = @DeliveryLocationRef, "
                                          + "[Price] = @Price, "
                                          + "[PriceInBaseCurrency] = @Price, "
                                          + "[Discount] = @Discount, "
                                          + "[DiscountInBaseCurrency] = @Discount, "
                                          + "[Addition] = @Addition, "
                                          + "[AdditionInBaseCurrency] = @Addition,"
                                          + "[Tax] = @Tax,"
                                          + "[TaxInBaseCurrency] = @Tax,"
                                          + "[Duty] = @Duty,"
                                          + "[DutyInBaseCurrency] = @Duty, "
                                          + "[NetPriceInBaseCurrency] = @NetPrice, "
                                          + "[LastModifier] = @LastModifier,"
                                          + "[LastModificationDate] = @LastModificationDate, "
                                          + "[Closed] = @Closed, "
                                          + "[FiscalYearRef] = @FiscalYearRef "
                                        + " WHERE [QuotationId] = @QuotationId";


                        // ExecuteAsync returns the affected row count. Only exactly 1 counts as
                        // success; 0 means no quotation has that QuotationId, which leads to
                        // rollback and the "Cant Update" message.
                        var res1 = await conSale.ExecuteAsync(res, conbbb, transSale);
                        if (res1 == 1)
                        {
                            // A note is stored only for a description that is non-empty and not
                            // one of the placeholder literals. Otherwise any existing ExtraData
                            // note for this quotation is left as it is.
                            if (!string.IsNullOrEmpty(item.Description) && item.Description != "null" && item.Description != "NULL" && item.Description != "string" && item.Description != "STRING" && item.Description != "String")
                            {
                                // CRLF is replaced first and lone LF second. Where
                                // Environment.NewLine is "\n", "a\r\nb" becomes "a\nb" and stays
                                // that way.
                                string ss = item.Description?.Replace("\r\n", Environment.NewLine)?.Replace("\n", Environment.NewLine);

                                // The ExtraData row for the quotation is keyed by EntityRef
                                // together with this entity type name string. With TOP(1), only
                                // one row is considered if several exist.
                                var entityRef = await conSale.QueryFirstOrDefaultAsync<int?>
                                    (
                                    @"SELECT TOP(1) ExtraDataID FROM FMK.ExtraData WHERE EntityRef = @EntityRef AND EntityTypeName = @EntityTypeName",
                                    new
                                    {
                                        EntityRef = item.QuotationId,
                                        EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsQuotation",
                                    },
                                    transSale
                                    );
                                // This branch makes the note an upsert: an existing row gets its
                                // Note overwritten, and otherwise a new row is inserted with
                                // Version 1.
                                if (entityRef != null)
                                {
                                    await conSale.ExecuteAsync(@"UPDATE FMK.ExtraData SET Note = @Note WHERE ExtraDataID = @ExtraDataID", new
                                    {
                                        Note = ss,
                                        ExtraDataID = (int)entityRef
                                    }, transSale);
                                }
                                else
                                {
                                    // The new ExtraDataID comes from the SettId helper, called
                                    // with this connection and transaction, not from the database
                                    // at insert time.
                                    int extraDataId = LorviVan.Extensions.SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", conSale, transSale);
                                    await conSale.ExecuteAsync("INSERT INTO FMK.ExtraData (ExtraDataID, EntityRef, EntityTypeName, Note , Version ) VALUES (@ExtraDataID, @EntityRef, @EntityTypeName, @Note , @Version )", new
                                    {
                                        ExtraDataID = extraDataId,
                                        EntityRef = item.QuotationId,
                                        EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsQuotation",
                                        Note = ss,
                                        Version = 1
                                    }, transSale);
                                }

                                ss = null;


                            }
                        }

                        else
                        {
                            // The message includes code and ref, so code "C100" with ref 17 gives
                            // "Application Error : Quotation Cant Update : C100-17".
                            await transSale.RollbackAsync();
                            await conSale.CloseAsync();
                            m = $"Application Error : Quotation Cant Update : {item.CustomerPartyCode}-{item.CustomerPartyRef}";
                            return m;
                        }


                    }
                    else
                    {
                        // This runs when neither the id nor the code matched a party; both values
                        // are echoed in the message the same way as above.
                        await transSale.RollbackAsync();
                        await conSale.CloseAsync();
                        m = $"Application Error : Party Not Found : {item.CustomerPartyCode}-{item.CustomerPartyRef}";
                        return m;
                    }



                    // An item list is required. A null or empty list rolls back the header update
                    // and the note as well, and returns the "Not Count" message.
                    if (item.QuotationItem?.Count > 0)
                    {
                        // Items are replaced, not merged: all old rows for the quotation are
                        // deleted first. Because the delete runs before the items are validated, a
                        // failing item also undoes the delete through the rollback.
                        var queryDelete = @"DELETE [SLS].[QuotationItem] WHERE QuotationRef = @QuotationID";
                        await conSale.ExecuteAsync(queryDelete, new
                        {
                            QuotationID = item.QuotationId,
                        }, transSale);


                        // ii becomes RowID, numbering rows 1, 2, 3 in list order. Any failed item
                        // returns before the increment, so committed rows have no gaps.
                        int ii = 1;
                        foreach (var itmQuoItem in item.QuotationItem)
                        {
                            #region Valid
                            // An item needs an ItemRef or a real code. Like every check in this
                            // region, a failure here discards the whole save, including items
                            // already inserted in this loop.
                            if (itmQuoItem.ItemRef == null && (String.IsNullOrEmpty(itmQuoItem.Code) || itmQuoItem.Code == "" || itmQuoItem.Code == "null" || itmQuoItem.Code == "NULL"))
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : ItemRef Or ItemCode Required";
                                return m;
                            }
                            if (!itmQuoItem.Quantity.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Quantity Required";
                                return m;
                            }
                            if (!itmQuoItem.Fee.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Fee Required";
                                return m;
                            }
                            if (!itmQuoItem.Price.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Price Required";
                                return m;
                            }
                            if (!itmQuoItem.Discount.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Discount Required";
                                return m;
                            }
                            if (!itmQuoItem.Addition.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Addition Required";
                                return m;
                            }
                            if (!itmQuoItem.Tax.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Tax Required";
                                return m;
                            }
                            if (!itmQuoItem.NetPrice.HasValue)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : NetPrice Required";
                                return m;
                            }
                            // Descriptions longer than 255 characters are rejected. A null
                            // description passes, because ?. yields null and a null length
                            // compared with 255 is false.
                            if (itmQuoItem.Description?.Length > 255)
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Description Required";
                                return m;
                            }
                            #endregion


                            // A TracingRef of 0 is treated as absent and stored as NULL.
                            if (itmQuoItem.TracingRef == 0)
                                itmQuoItem.TracingRef = null;





                            // The row id is taken from SettId inside the transaction before the
                            // item lookup. If the item is then not found, the rollback below
                            // discards that allocation together with everything else.
                            int QuotationItemID = LorviVan.Extensions.SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", conSale, transSale);



                            // The inventory item is matched by id or by code. If both are given
                            // and point to different items, the row returned first is used, and
                            // its ItemID is stored as ItemRef.
                            var itemm = conSale.QueryFirstOrDefault<ViewItem>(@"SELECT * FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code", new
                            {
                                Code = itmQuoItem.Code,
                                ItemID = itmQuoItem.ItemRef
                            }, transSale);

                            // An unknown item rolls back the whole save in the else branch instead
                            // of skipping the row.
                            if (itemm != null)
                            {

                                // With a positive UnitsRatio, the quantity as sent moves to
                                // SecondaryQuantity and Quantity is multiplied by the ratio. For
                                // example, quantity 3 with ratio 12 stores SecondaryQuantity 3 and
                                // Quantity 36. Fee and Price are not rescaled.
                                if (itemm != null && itemm.UnitsRatio > 0)
                                {
                                    itmQuoItem.SecondaryQuantity = itmQuoItem.Quantity;
                                    itmQuoItem.Quantity = itmQuoItem.Quantity * decimal.Parse((itemm.UnitsRatio ?? 1).ToString());
                                }

                                else
                                {
                                    // Without a positive ratio, SecondaryQuantity is cleared even
                                    // if the caller sent one.
                                    itmQuoItem.SecondaryQuantity = null;
                                }


                                // Money fields are rounded with Math.Round, which rounds midpoints
                                // to even, so 2.5 becomes 2 and 3.5 becomes 4; Quantity and Fee
                                // are stored unrounded. Each InBaseCurrency value falls back to
                                // its base value, and StockRef falls back to the configured stock
                                // and then to 1.
                                var model = new DataModelQuotationItem
                                {
                                    QuotationItemID = QuotationItemID
                                    ,
                                    QuotationRef = item.QuotationId ?? 1
                                    ,
                                    RowID = ii
                                    ,
                                    ItemRef = itemm.ItemID
                                    ,
                                    Quantity = itmQuoItem.Quantity ?? 1
                                    ,
                                    SecondaryQuantity = itmQuoItem.SecondaryQuantity
                                    ,
                                    Description = itmQuoItem.Description
                                    ,
                                    Fee = itmQuoItem.Fee ?? 1
                                    ,
                                    Addition = Math.Round(itmQuoItem.Addition ?? 0)
                                    ,
                                    AdditionFactorInBaseCurrency_VatEffective = 0
                                    ,
                                    AdditionFactorInBaseCurrency_VatIneffective = 0
                                    ,
                                    AdditionFactor_VatEffective = 0
                                    ,
                                    AdditionFactor_VatIneffective = 0
                                    ,
                                    AdditionInBaseCurrency = Math.Round(itmQuoItem.AdditionInBaseCurrency ?? itmQuoItem.Addition ?? 0)
                                    ,
                                    AggregateAmountDiscountRate = 0
                                    ,
                                    AggregateAmountPercentDiscount = 0
                                    ,
                                    AggregateAmountPriceDiscount = 0
                                    ,
                                    CustomerDiscount = itmQuoItem.CustomerDiscount ?? 0
                                    ,
                                    CustomerDiscountRate = itmQuoItem.CustomerDiscountRate ?? 0
                                    ,
                                    Description_En = itmQuoItem.Description
                                    ,
                                    Discount = Math.Round(itmQuoItem.Discount ?? 0)
                                    ,
                                    DiscountInBaseCurrency = Math.Round(itmQuoItem.DiscountInBaseCurrency ?? itmQuoItem.Discount ?? 0)
                                    ,
                                    DutyInBaseCurrency = Math.Round(itmQuoItem.DutyInBaseCurrency ?? itmQuoItem.Duty ?? 0)
                                    ,
                                    Duty = Math.Round(itmQuoItem.Duty ?? 0)
                                    ,
                                    IsAggregateDiscountInvoiceItem = false
                                    ,
                                    IsReadyForProductOrder = false
                                    ,
                                    NetPriceInBaseCurrency = Math.Round(itmQuoItem.NetPriceInBaseCurrency ?? itmQuoItem.NetPrice ?? 0)
                                    ,
                                    Price = Math.Round(itmQuoItem.Price ?? 0)
                                    ,
                                    PriceInBaseCurrency = Math.Round(itmQuoItem.PriceInBaseCurrency ?? itmQuoItem.Price ?? 0)
                                    ,
                                    PriceInfoDiscountRate = 0
                                    ,
                                    PriceInfoPercentDiscount = 0
                                    ,
                                    PriceInfoPriceDiscount = 0
                                    ,
                                    Rate = 1
                                    ,
                                    Tax = Math.Round(itmQuoItem.Tax ?? 0)
                                    ,
                                    TaxInBaseCurrency = Math.Round(itmQuoItem.TaxInBaseCurrency ?? itmQuoItem.Tax ?? 0)
                                    ,
                                    UsedQuantity = 0
                                    ,
                                    TracingRef = itmQuoItem.TracingRef ?? null
                                    ,
                                    StockRef = itmQuoItem.StockRef ?? NORNEVELConfiguration?.DefaultStockRef ?? 1
                                    ,
                                    ProductPackRef = null
                                    ,
                                    DiscountQuotationItemRef = null
                                    ,
                                    ProductPackQuantity = null

                                };

                                // For items whose Type is 2, StockRef and SecondaryQuantity are
                                // added again as parameters with no value. Dapper applies
                                // explicitly added parameters after the template's, so those two
                                // columns are sent as NULL instead of the model's values.
                                var SPQuotationItem2 = new Dapper.DynamicParameters(model);
                                if (itemm.Type == 2)
                                {
                                    SPQuotationItem2.Add("StockRef", dbType: null, direction: null);
                                    SPQuotationItem2.Add("SecondaryQuantity", dbType: null, direction: null);
                                }



                                // Each column pairs with the parameter of the same name in the
                                // VALUES list. QuotationRef ties the row to the updated header,
                                // and the row id comes from the earlier SettId call.
                                var res_child1 = @"INSERT INTO [SLS].[QuotationItem] ([QuotationItemID] "
                                          + " ,[QuotationRef] "
                                          + " ,[RowID] "
                                          + " ,[ItemRef] "
                                          + " ,[TracingRef] "
                                          + " ,[StockRef] "
                                          + " ,[Quantity] "
                                          + " ,[SecondaryQuantity] "
                                          + " ,[Fee] "
                                          + " ,[Price] "
                                          + " ,[PriceInBaseCurrency] "
                                          + " ,[Discount] "
                                          + " ,[DiscountInBaseCurrency] "
                                          + " ,[PriceInfoDiscountRate] "
                                          + " ,[CustomerDiscountRate] "
                                          + " ,[Addition] "
                                          + " ,[AdditionInBaseCurrency] "
                                          + " ,[Tax] "
                                          + " ,[TaxInBaseCurrency] "
                                          + " ,[Duty] "
                                          + " ,[DutyInBaseCurrency] "
                                          + " ,[NetPriceInBaseCurrency] "
                                          + " ,[Rate] "
                                          + " ,[UsedQuantity] "
                                          + " ,[Description] "
                                          + " ,[Description_En] "
                                          + " ,[PriceInfoPriceDiscount] "
                                          + " ,[PriceInfoPercentDiscount] "
                                          + " ,[CustomerDiscount] "
                                          + " ,[ProductPackRef] "
                                          + " ,[ProductPackQuantity] "
                                          + " ,[AggregateAmountDiscountRate] "
                                          + " ,[AggregateAmountPriceDiscount] "
                                          + " ,[AggregateAmountPercentDiscount]  "
                                          + " ,[AdditionFactor_VatEffective]  "
                                          + " ,[AdditionFactorInBaseCurrency_VatEffective]  "
                                          + " ,[AdditionFactor_VatIneffective]  "
                                          + " ,[AdditionFactorInBaseCurrency_VatIneffective] "
                                          + " ,[IsAggregateDiscountInvoiceItem] "
                                          + " ,[IsReadyForProductOrder]) "
                                          + " VALUES ( "
                                          + " @QuotationItemID "
                                          + " ,@QuotationRef "
                                          + " ,@RowID "
                                          + " ,@ItemRef "
                                          + " ,@TracingRef "
                                          + " ,@StockRef "
                                          + " ,@Quantity "
                                          + " ,@SecondaryQuantity "
                                          + " ,@Fee "
                                          + " ,@Price "
                                          + " ,@PriceInBaseCurrency "
                                          + " ,@Discount "
                                          + " ,@DiscountInBaseCurrency "
                                          + " ,@PriceInfoDiscountRate "
                                          + " ,@CustomerDiscountRate "
                                          + " ,@Addition "
                                          + " ,@AdditionInBaseCurrency "
                                          + " ,@Tax "
                                          + " ,@TaxInBaseCurrency "
                                          + " ,@Duty "
                                          + " ,@DutyInBaseCurrency "
                                          + " ,@NetPriceInBaseCurrency "
                                          + " ,@Rate "
                                          + " ,@UsedQuantity "
                                          + " ,@Description "
                                          + " ,@Description_En "
                                          + " ,@PriceInfoPriceDiscount "
                                          + " ,@PriceInfoPercentDiscount "
                                          + " ,@CustomerDiscount "
                                          + " ,@ProductPackRef "
                                          + " ,@ProductPackQuantity "
                                          + " ,@AggregateAmountDiscountRate "
                                          + " ,@AggregateAmountPriceDiscount "
                                          + " ,@AggregateAmountPercentDiscount "
                                          + " ,@AdditionFactor_VatEffective "
                                          + " ,@AdditionFactorInBaseCurrency_VatEffective "
                                          + " ,@AdditionFactor_VatIneffective "
                                          + " ,@AdditionFactorInBaseCurrency_VatIneffective "
                                          + " ,@IsAggregateDiscountInvoiceItem "
                                          + " ,@IsReadyForProductOrder)";


                                // The affected row count is not checked; a database error here
                                // raises an exception that the catch block below turns into a new
                                // Exception.
                                var response_child1 = await conSale.ExecuteAsync(res_child1, SPQuotationItem2, transSale);



                            }
                            else
                            {
                                await transSale.RollbackAsync();
                                await conSale.CloseAsync();
                                m = "Application Error : Item Not Found";
                                return m;
                            }

                            ii++;

                        }

                        // The commit happens only after every item has been inserted, so the
                        // header update, the note, the delete and all inserts become visible
                        // together.
                        await transSale.CommitAsync();

                        await conSale.CloseAsync();
                        m = $"{item.QuotationId}&{item.Number}";
                        return m;
                    }
                    else
                    {
                        // This is the empty or null item list path; the rollback discards the
                        // header update and the note already written.
                        await transSale.RollbackAsync();
                        await conSale.CloseAsync();

                        m = "Application Error : QuotationItem Not Count";
                        return m;
                    }

                }
                catch (Exception ex)
                {
                    // Callers receive a plain Exception whose message is "Application Error : "
                    // followed by the inner exception's message when there is one, otherwise by
                    // the caught exception's own message.
                    if (ex.InnerException != null)
                        throw new Exception("Application Error : " + ex.InnerException.Message);
                    else
                        throw new Exception("Application Error : " + ex.Message);
                }
                finally
                {
                    // The connection is closed on every exit, including the returns that already
                    // closed it; calling Close on an already closed SqlConnection does not throw.
                    await conSale.CloseAsync();
                }
            }
        }

    }
}
