/*
 * Creates one sales quotation and returns the result as a string. It takes the quotation id and
 * number, fills in missing values from NornevelConfiguration, and looks up the customer's address
 * and the creating user. It then inserts the SLS.Quotation header and one SLS.QuotationItem row
 * per line. All of this runs on a single SqlConnection inside one transaction. Each line is
 * checked inside the loop, so the first bad line rolls back the header and every line already
 * inserted. On success the caller gets "QuotationId&Number"; otherwise it gets an error text,
 * because every exception is caught and turned into a status message.
 */
#pragma warning disable

using Dapper;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using PuppeteerSharp;
using PuppeteerSharp.Media;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Solridex;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace LorviVan.Repository.Nornevel.SLS
{
    /// <summary>
    /// Writes a quotation header and its lines in one SQL transaction, resolving defaults from the
    /// Nornevel configuration.
    /// </summary>
    public partial class RepositoryQuotation
    {
        public string GenerateQuotation(ViewModelMainQuotation item)
        {
            string Status = "Application Error NULL";
            try
            {
                RepositoryLastIdChecker rep = new RepositoryLastIdChecker();
                // The last-id check runs before the connection below is opened, so it does not
                // take part in the transaction.
                rep.CheckLastId("[SLS].[Quotation]", "QuotationId");
                SqlConnection connection = new SqlConnection(this.__connectionstring);
                connection.Open();
                // From here on, every query and insert passes this transaction, so a single
                // Rollback or Commit decides the header and all lines together.
                var transaction = connection.BeginTransaction();
                var ConfigNornevel = NornevelConfiguration.GetNornevelConfiguration();
                // lastId becomes the QuotationId.
                var lastId = SettId.GetLastId("SLS.Quotation", "QuotationId");
                // The number is requested with the item's fiscal year and sale type, or the
                // configured defaults when those are null, on the open connection and transaction.
                // The fallback is chosen per argument: a given FiscalYearRef is kept even when
                // SaleTypeRef falls back to the default.
                var number = SettId.GetNumberTrans("[SLS].[Quotation]", item.FiscalYearRef !=null ? item.FiscalYearRef :ConfigNornevel.DefaultFiscalYearsRef,null, item.SaleTypeRef != null ? item.SaleTypeRef : ConfigNornevel.DefaultSaleTypeRef, "SG.Sales.InvoiceManagement.Common.QuotationRow", connection, transaction);
                Random rnd = new Random();
                // If GetNumberTrans returns 0, a random number is drawn instead. Random.Next
                // excludes its upper bound, so the value lies between 10000 and 999989. It is only
                // used when item.Number is null at insert time.
                if (number == 0)
                {
                    number = rnd.Next(10000, 999990);
                }

                try
                {
                    // Address resolution has three outcomes. A supplied PartyAddressRef that
                    // exists in GNR.PartyAddress is kept. Otherwise the first address found for
                    // CustomerPartyRef is used. If neither exists, the reference becomes null. For
                    // example, a supplied address 77 that does not exist, for a customer with
                    // address 12, ends up as 12.
                    if (item.PartyAddressRef != null)
                    {
                        ViewModelMainQuotation partyAddressID = connection.Query<ViewModelMainQuotation>
                            ("Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyAddressId = @PartyAddressId)", new { PartyAddressId = item.PartyAddressRef }, transaction).FirstOrDefault();
                        if(partyAddressID != null)
                        {
                            item.PartyAddressRef = partyAddressID.PartyAddressRef;
                        }
                        else
                        {
                            // The fallback query has no ORDER BY, so when the customer has several
                            // addresses, which one FirstOrDefault returns is up to the database.
                            ViewModelMainQuotation partyAddressID2 = connection.Query<ViewModelMainQuotation>
                            ("Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = @PartyRef)", new { PartyRef = item.CustomerPartyRef }, transaction).FirstOrDefault();
                            if (partyAddressID2 != null)
                            {
                                item.PartyAddressRef = partyAddressID2.PartyAddressRef;
                            }
                            else
                            {
                                item.PartyAddressRef = null;
                            }
                        }
                    }
                    else
                    {
                        // With no address supplied, the customer's first address is taken
                        // directly, or null when the customer has none.
                        ViewModelMainQuotation partyAddressID = connection.Query<ViewModelMainQuotation>
                            ("Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = @PartyRef)", new { PartyRef = item.CustomerPartyRef }, transaction).FirstOrDefault();
                        if (partyAddressID != null)
                        {
                            item.PartyAddressRef = partyAddressID.PartyAddressRef;
                        }
                        else
                        {
                            item.PartyAddressRef = null;
                        }
                    }

                    // The creator is resolved in steps. An Email that matches a UserName sets
                    // Creator to that user's id. A positive Creator is then looked up by id and,
                    // if found, replaced with the same id; if not found, it is left as it is. The
                    // Email lookup at the end runs again, so a matching Email wins over a Creator
                    // passed in. When Creator is still null, DefaultUserRef is used at insert.
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        GenerateQuotationByCode? userId = connection.QueryFirstOrDefault<GenerateQuotationByCode>("SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @UserName)", new { UserName = item.Email }, transaction);
                        if (userId != null)
                        {
                            item.Creator = userId.Creator;
                        }
                    }
                    // Creator values of zero or below skip the id lookup and reach the insert
                    // unchanged; only null falls back to the default user.
                    if (item.Creator != null && item.Creator > 0)
                    {
                        GenerateQuotationByCode? userCretor = connection.QueryFirstOrDefault<GenerateQuotationByCode>("SELECT UserID AS Creator  FROM FMK.[User] WHERE  (UserId = @UserId)", new { UserId = item.Creator }, transaction);
                        if (userCretor != null)
                        {
                            item.Creator = userCretor.Creator;
                        }
                    }
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        GenerateQuotationByCode? userId = connection.QueryFirstOrDefault<GenerateQuotationByCode>("SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @UserName)", new { UserName = item.Email }, transaction);
                        if (userId != null)
                        {
                            item.Creator = userId.Creator;
                        }
                    }

                    // The customer row supplies the stored name. When no party matches, cst is
                    // null and C# concatenation treats the null parts as empty, so the name
                    // becomes a single space. Name "A" with LastName "B" gives "A B".
                    var cst = connection.QueryFirstOrDefault<Party>("SELECT PartyId, Name, LastName FROM GNR.Party Where GNR.Party.PartyId = @PartyId", new { PartyId = item.CustomerPartyRef }, transaction);
                    // This compares only the CurrencyRef passed in, not the configured default.
                    // With CurrencyRef 1, NetPriceInBaseCurrency becomes 0, which is not null, so
                    // the header stores 0 there instead of falling back to NetPrice.
                    if (item.CurrencyRef == 1)
                    {
                        item.NetPriceInBaseCurrency = 0;
                    }
                    string sqlInsert = "INSERT INTO [SLS].[Quotation] ([QuotationId] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[PartyAddressRef] ,[Number] ,[Date] ,[ExpirationDate] ,[CurrencyRef] ,[DeliveryLocationRef] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[Closed] ,[FiscalYearRef] ,[ReceiptRef] ,[PaymentRef] ,[Guid]) VALUES (@QuotationId, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @PartyAddressRef, @Number, @Date, @ExpirationDate, @CurrencyRef, @DeliveryLocationRef, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @Closed, @FiscalYearRef, @ReceiptRef, @PaymentRef, @Guid )";
                    // Header values: each InBaseCurrency amount falls back to its plain amount
                    // when null, ExpirationDate equals Date with the time cut off, and
                    // DeliveryLocationRef, Version and Rate (when null) are fixed at 1. Closed is
                    // false, and Creator and LastModifier both get the resolved creator. The sale
                    // type, currency and fiscal year fall back to the configuration when null.
                    DynamicParameters dynamic = new DynamicParameters(new Quotation
                    {
                        QuotationId = lastId,
                        CustomerPartyRef = item.CustomerPartyRef.GetValueOrDefault(),
                        CustomerRealName = cst?.Name +" "+ cst?.LastName,
                        CustomerRealName_En = cst?.Name + " " + cst?.LastName,
                        SaleTypeRef = item.SaleTypeRef ?? ConfigNornevel.DefaultSaleTypeRef,
                        PartyAddressRef = item.PartyAddressRef,
                        Number = item.Number ?? number,
                        Date = item.Date.Date,
                        ExpirationDate = item.Date.Date,
                        CurrencyRef = item.CurrencyRef ?? ConfigNornevel.DefaultCurrencyRef,
                        DeliveryLocationRef = 1,
                        Price = item.Price.GetValueOrDefault(),
                        PriceInBaseCurrency = item.PriceInBaseCurrency != null ? item.PriceInBaseCurrency : item.Price,
                        Discount = item.Discount,
                        DiscountInBaseCurrency = item.DiscountInBaseCurrency != null ? item.DiscountInBaseCurrency : item.Discount,
                        Addition = item.Addition,
                        AdditionInBaseCurrency = item.AdditionInBaseCurrency != null ? item.AdditionInBaseCurrency : item.Addition,
                        Tax = item.Tax,
                        TaxInBaseCurrency = item.TaxInBaseCurrency != null ? item.TaxInBaseCurrency : item.Tax,
                        Duty = item.Duty,
                        DutyInBaseCurrency = item.Duty != null ? item.Duty : item.Duty,
                        AdditionFactor_VatEffective = 0,
                        AdditionFactorInBaseCurrency_VatEffective = 0,
                        AdditionFactor_VatIneffective = 0,
                        AdditionFactorInBaseCurrency_VatIneffective = 0,
                        NetPriceInBaseCurrency = item.NetPriceInBaseCurrency != null ? item.NetPriceInBaseCurrency : item.NetPrice,
                        NetPrice = item.NetPrice,
                        Rate = item.Rate ?? 1,
                        Version = 1,
                        Closed = false,
                        Creator = item.Creator ?? ConfigNornevel.DefaultUserRef,
                        LastModifier = item.Creator ?? ConfigNornevel.DefaultUserRef,
                        CreationDate = DateTime.Now,
                        LastModificationDate = DateTime.Now,                        
                        FiscalYearRef = item.FiscalYearRef ?? ConfigNornevel.DefaultFiscalYearsRef,
                        ReceiptRef = (int?)null,
                        PaymentRef = (int?)null
                    });
                    // A plain INSERT returns no result set, so ExecuteScalar yields null on
                    // success and the null branch is the path that continues. A failing insert
                    // throws and is handled by the catch below.
                    var id = connection.ExecuteScalar<object>(sqlInsert, dynamic, transaction);
                    if (id == null)
                    {
                        int lastInsertedId = SettId.GetLastId("FMK.ExtraData", "ExtraDataID");
                        // lastId is recorded through SettId.Set only after the header insert has
                        // run. It is then copied to item.QuotationId, which every line uses as
                        // QuotationRef and which is part of the returned string.
                        SettId.Set("SLS.Quotation", "QuotationId", lastId);
                        item.QuotationId = lastId;
                        // A null QuotationItem makes Count null, so the comparison is false. A
                        // null or empty list therefore rolls back the header already inserted and
                        // returns the "Not Count" error.
                        if (item.QuotationItem?.Count > 0)
                        {
                            // RowID numbers the lines in list order starting at 1. It is increased
                            // only after a line has been inserted, so three lines get 1, 2 and 3.
                            int rowId = 1;
                            foreach (ViewModelMainQuotationItem itemDetail in item.QuotationItem)
                            {
                                // The && binds more loosely than the "is ... or ..." pattern. A
                                // line is rejected only when ItemRef is null and Code is empty,
                                // null, or the literal text "null" or "NULL". A line with either
                                // one usable is kept.
                                if (itemDetail.ItemRef == null && itemDetail.Code is "" or "null" or "NULL" or null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : ItemRef Or ItemCode Required";
                                }

                                // Each required field is checked in turn, and the first missing
                                // one rolls back the whole quotation, including lines accepted
                                // earlier, and returns its message without throwing.
                                if(itemDetail.Quantity == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Quantity Required";
                                }

                                if (itemDetail.Fee == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Fee Required";
                                }

                                if (itemDetail.Price == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Price Required";
                                }

                                if (itemDetail.Discount == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Discount Required";
                                }

                                if (itemDetail.Addition == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Addition Required";
                                }

                                if (itemDetail.Tax == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Tax Required";
                                }

                                 if(itemDetail.Duty == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Tax Required";
                                }

                                if (itemDetail.NetPrice == null)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : NetPrice Required";
                                }

                                // A null Description passes this check; only a text longer than
                                // 255 characters aborts the quotation.
                                if(itemDetail.Description?.Length > 255)
                                {
                                    transaction.Rollback();
                                    connection.Close();
                                    return "Application Error : Description Required";
                                }

                                // A TracingRef of 0 is turned into null so the column receives
                                // NULL instead of 0.
                                if(itemDetail.TracingRef == 0)
                                {
                                    itemDetail.TracingRef = null;
                                }

                                // The next SLS.QuotationItem id is requested with the open
                                // connection and transaction and a step of 1. It is taken before
                                // the item lookup, and the returned value becomes QuotationItemID.
                                var lastInsertedDetailId = SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", connection, transaction, 1);
                                try
                                {
                                    // The item is matched by id or by code. When ItemRef is null,
                                    // "ItemID = NULL" never matches in SQL, so only Code counts.
                                    // If the id and the code point at different items,
                                    // FirstOrDefault takes whichever row comes first.
                                    var itemLine = connection.QueryFirstOrDefault<ViewItem>("SELECT ItemID,Type,UnitsRatio FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code", new { Code = itemDetail.Code, ItemID = itemDetail.ItemRef }, transaction);
                                    if (itemLine != null)
                                    {
                                        if (itemLine != null)
                                        {
                                            // A positive UnitsRatio turns the entered amount into
                                            // SecondaryQuantity and multiplies Quantity by the
                                            // ratio. For example, Quantity 3 with UnitsRatio 12
                                            // stores SecondaryQuantity 3 and Quantity 36. A null
                                            // or non-positive ratio leaves Quantity as it is and
                                            // clears SecondaryQuantity.
                                            if (itemLine.UnitsRatio > 0)
                                            {
                                                itemDetail.SecondaryQuantity = itemDetail.Quantity;
                                                itemDetail.Quantity = itemDetail.Quantity * decimal.Parse((itemLine.UnitsRatio ?? 1).ToString());
                                            }
                                            else
                                            {
                                                itemDetail.SecondaryQuantity = null;
                                            }
                                        }
                                        else
                                        {
                                            itemDetail.SecondaryQuantity = null;
                                        }

                                        // Every money amount except Fee is rounded to a whole
                                        // number with Math.Round's default to-even rule, so 12.5
                                        // becomes 12 and 13.5 becomes 14. Quantity and Fee keep
                                        // their fractions. The InBaseCurrency amounts copy the
                                        // line amounts.
                                        DataModelQuotationItem itemInsert = new DataModelQuotationItem
                                        {
                                            QuotationItemID = lastInsertedDetailId,
                                            QuotationRef = item.QuotationId != null ? item.QuotationId.Value : 1,
                                            RowID = rowId,
                                            ItemRef = itemLine.ItemID,
                                            Quantity = itemDetail.Quantity != null ? decimal.Parse(itemDetail.Quantity.ToString()) : decimal.One,
                                            SecondaryQuantity = itemDetail.SecondaryQuantity,
                                            Description = itemDetail.Description,
                                            Fee = itemDetail.Fee != null ? decimal.Parse(itemDetail.Fee.ToString()) : decimal.One,
                                            Addition = Math.Round(itemDetail.Addition != null ? decimal.Parse(itemDetail.Addition.ToString()) : 0),
                                            AdditionFactorInBaseCurrency_VatEffective = 0,
                                            AdditionFactorInBaseCurrency_VatIneffective =0,
                                            AdditionFactor_VatEffective =0,
                                            AdditionFactor_VatIneffective = 0,
                                            AdditionInBaseCurrency = Math.Round(itemDetail.Addition != null ? decimal.Parse(itemDetail.Addition.ToString()) : 0),
                                            AggregateAmountDiscountRate = 0,
                                            AggregateAmountPercentDiscount = 0,
                                            AggregateAmountPriceDiscount = 0,
                                            CustomerDiscount = itemDetail.CustomerDiscount != null ? decimal.Parse(itemDetail.CustomerDiscount.ToString()) : 0,
                                            CustomerDiscountRate = itemDetail.CustomerDiscountRate != null ? decimal.Parse(itemDetail.CustomerDiscountRate.ToString()) : 0,
                                            Description_En = itemDetail.Description,
                                            Discount = Math.Round(itemDetail.Discount != null ? decimal.Parse(itemDetail.Discount.ToString()) : decimal.Zero),
                                            DiscountInBaseCurrency = Math.Round(itemDetail.Discount != null ? decimal.Parse(itemDetail.Discount.ToString()) : decimal.Zero),
                                            DutyInBaseCurrency = Math.Round(itemDetail.Duty != null ? decimal.Parse(itemDetail.Duty.ToString()) : decimal.Zero),
                                            Duty = Math.Round(itemDetail.Duty != null ? decimal.Parse(itemDetail.Duty.ToString()) : decimal.Zero),
                                            IsAggregateDiscountInvoiceItem = false,
                                            IsReadyForProductOrder = false,
                                            NetPriceInBaseCurrency = Math.Round(itemDetail.NetPrice != null ? decimal.Parse(itemDetail.NetPrice.ToString()) : decimal.Zero),
                                            Price = Math.Round(itemDetail.Price != null ? decimal.Parse(itemDetail.Price.ToString()) : decimal.Zero),
                                            PriceInBaseCurrency = Math.Round(itemDetail.Price != null ? decimal.Parse(itemDetail.Price.ToString()) : decimal.Zero),
                                            PriceInfoDiscountRate = 0,
                                            PriceInfoPercentDiscount = 0,
                                            PriceInfoPriceDiscount = 0,
                                            Rate = decimal.One,
                                            StockRef = itemDetail.StockRef != null ? itemDetail.StockRef : ConfigNornevel?.DefaultStockRef ?? 1,
                                            Tax = Math.Round(itemDetail.Tax != null ? decimal.Parse(itemDetail.Tax.ToString()) : 0),
                                            TaxInBaseCurrency = Math.Round(itemDetail.Tax != null ? decimal.Parse(itemDetail.Tax.ToString()) : 0),
                                            TracingRef = itemDetail.TracingRef,
                                            UsedQuantity = 0,
                                            ProductPackRef = (int?)null,
                                            DiscountQuotationItemRef = (int?)null,
                                            ProductPackQuantity = (decimal?)null,
                                        };

                                        // The parameters are built from the data model's
                                        // properties. For items whose Type is 2, StockRef and
                                        // SecondaryQuantity are then added again by name with
                                        // null, so those columns are sent as NULL.
                                        var dynamicitem = new DynamicParameters(itemInsert);
                                        if (itemLine.Type == 2)
                                        {
                                            dynamicitem.Add("StockRef", null);
                                            dynamicitem.Add("SecondaryQuantity", null);
                                        }
                                        string sqlInsertItem = "INSERT INTO [SLS].[QuotationItem] ([QuotationItemID] ,[QuotationRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[SecondaryQuantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[CustomerDiscountRate] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[UsedQuantity] ,[Description] ,[Description_En]  ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[ProductPackRef] ,[ProductPackQuantity] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[IsAggregateDiscountInvoiceItem] ,[IsReadyForProductOrder]) VALUES (@QuotationItemID ,@QuotationRef ,@RowID ,@ItemRef ,@TracingRef ,@StockRef ,@Quantity ,@SecondaryQuantity ,@Fee ,@Price ,@PriceInBaseCurrency ,@Discount ,@DiscountInBaseCurrency ,@PriceInfoDiscountRate ,@CustomerDiscountRate ,@Addition ,@AdditionInBaseCurrency ,@Tax ,@TaxInBaseCurrency ,@Duty ,@DutyInBaseCurrency ,@NetPriceInBaseCurrency ,@Rate ,@UsedQuantity ,@Description ,@Description_En ,@PriceInfoPriceDiscount ,@PriceInfoPercentDiscount ,@CustomerDiscount ,@ProductPackRef ,@ProductPackQuantity ,@AggregateAmountDiscountRate ,@AggregateAmountPriceDiscount ,@AggregateAmountPercentDiscount ,@AdditionFactor_VatEffective ,@AdditionFactorInBaseCurrency_VatEffective ,@AdditionFactor_VatIneffective ,@AdditionFactorInBaseCurrency_VatIneffective ,@IsAggregateDiscountInvoiceItem ,@IsReadyForProductOrder)";
                                        // The affected-row count is not checked; a failing insert
                                        // throws into the catch below.
                                        var itemSql = connection.Execute(sqlInsertItem, dynamicitem, transaction);
                                    }
                                    else
                                    {
                                        // An item that matches neither id nor code aborts the
                                        // quotation after rollback, like a failed validation.
                                        transaction.Rollback();
                                        connection.Close();
                                        return "Application Error : Item Not Found";
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Any exception from the lookup, mapping or insert of this
                                    // line rolls back and closes here. It is then rethrown with
                                    // the inner exception's message when there is one. The
                                    // rethrown exception is caught by the outer catch, which
                                    // replaces it with the generic status, so the caller never
                                    // sees this message.
                                    transaction.Rollback();
                                    connection.Close();
                                    if (ex.InnerException != null)
                                    {
                                        throw new Exception("Application Error : " + ex.InnerException.Message);
                                    }
                                    else
                                    {
                                        throw new Exception("Application Error : " + ex.Message);
                                    }
                                }
                                rowId++;
                            }
                            // The commit happens only after every line has been inserted; until
                            // then, nothing from this call is kept.
                            transaction.Commit();
                            connection.Close();
                            // The result is the quotation id and number joined by "&". The number
                            // is the one passed in, or else the generated or random one. For
                            // example, id 1043 with no supplied number and generated number 5502
                            // gives "1043&5502".
                            return item.QuotationId + "&" + (item.Number != null ? item.Number : number);
                        }
                        else
                        {
                            transaction.Rollback();
                            connection.Close();
                            return "Application Error : QuotationItem Not Count";
                        }
                    }
                    else
                    {
                        // This branch returns with the scalar's text appended, without calling
                        // Rollback or Close.
                        return "Error Can't Insert Quotation : " + id;
                    }

                }
                catch (Exception ex)
                {                                    
                    // The rollback undoes this request's inserts; no other quotation is touched.
                    if (transaction.Connection != null)
                    {
                        // After an earlier Rollback, such as in the line catch,
                        // SqlTransaction.Connection is null, so this check stops a second rollback
                        // on an already ended transaction.
                        transaction.Rollback();
                    }
                    connection.Close();
                    Status = "Error Can't Insert Quotation";
                }
            }
            catch (Exception ex)
            {
                // Failures outside the inner try, such as the id check, opening the connection or
                // starting the transaction, end here with the same generic status.
                Status = "Error Can't Insert Quotation";
            }
            return Status;
        }

    }
}
