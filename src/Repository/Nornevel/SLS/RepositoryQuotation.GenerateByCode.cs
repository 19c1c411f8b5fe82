/*
 * Creates one sales quotation header and its item rows from a GenerateQuotationByCode request,
 * inside a single SQL Server transaction. The method opens a connection and begins a transaction.
 * It reserves the quotation id and number, then checks the header fields and resolves the
 * customer, address and creator. It inserts the header and an extra-data note, then checks, looks
 * up and inserts each item in turn. Each rejected input rolls back, closes the connection and
 * returns an ApplicationMessages with Code "404" and the same text in ErrorMessage and Object.
 * Success commits and returns "Id&Number", and exceptions are rolled back and rethrown as a plain
 * Exception with an "Application Error : " prefix.
 */
using Dapper;
using PuppeteerSharp;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Model.DTO;
using LorviVan.Repository.Nornevel.FMK;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using ViewModelExtraData = LorviVan.ViewModels.Nornevel.ViewModelExtraData;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        /// <summary>
        /// Returns a result object for rejected input and for success, but throws for database or
        /// parsing failures. Callers must handle both outcomes. The request object is changed in
        /// place: Number, SaleTypeRef, CustomerPartyRef, PartyAddressRef, Creator and per-item
        /// quantities can be rewritten.
        /// </summary>
        public async Task<ApplicationMessages> GenerateQuotationByCode(GenerateQuotationByCode item)
        {
            // The outer try only reshapes exceptions. Errors raised before the inner try, such as
            // opening the connection or reserving the id and number, reach the last catch with no
            // rollback of their own.
            try
            {
                // The using declaration disposes the connection when the method exits. Each return
                // path also closes it explicitly after ending the transaction.
                using var cn = new SqlConnection(__connectionstring);
                // conf may be null, so most later uses go through conf?. with a literal fallback,
                // usually 1.
                var conf = NornevelConfiguration.GetNornevelConfiguration();
                // A connection created on the line above is always Closed, so this branch opens it
                // every time.
                if (cn.State == System.Data.ConnectionState.Closed)
                    await cn.OpenAsync();
                // Every query and insert below passes tr. Each exit path therefore either rolls
                // the whole quotation back or commits header and rows together.
                using var tr = await cn.BeginTransactionAsync();
                // Id is reserved through SettId before any validation runs, so a rejected request
                // still calls the reservation. Id later becomes QuotationId, each row's
                // QuotationRef, the extra-data EntityRef and the first part of the success result.
                var Id = SettId.GetNextIdAndUpdateTrans("SLS.Quotation", cn, tr);
                // The number is drawn for the fiscal year and sale type as sent, falling back to
                // conf defaults through the null-forgiving operator. So when the request leaves
                // either value null, conf must be non-null or this line throws. A zero or negative
                // SaleTypeRef is passed as is here, before the defaulting further down.
                var Number = SettId.GetNumberTrans("[SLS].[Quotation]",
                    item.FiscalYearRef ?? conf!.DefaultFiscalYearsRef,
                    null,
                    item.SaleTypeRef ?? conf!.DefaultSaleTypeRef,
                    "SG.Sales.InvoiceManagement.Common.QuotationRow"
                    , cn, tr);
                // A Random instance is created on each call and is used only for the fallback
                // below.
                var random = new Random();
                // When SettId reports 0, a random number is used instead. Random.Next has an
                // exclusive upper bound, so the value lies in 10000..999989.
                if (Number == 0)
                    Number = random.Next(10000, 999990);
                // The inner try covers validation and all inserts. Its catch rolls back and closes
                // before rethrowing.
                try
                {

                    // An empty or missing item list is rejected before the header is inserted, so
                    // a quotation is never written without rows.
                    if (item.QuotationItem == null || item.QuotationItem!.Count <= 0)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : QuotationItem Is Null",
                            IsOk = false,
                            Object = "Application Error : QuotationItem Is Null"
                        };
                    }

                    // A customer needs either a party id or a DL code. An empty code and the
                    // literal texts "null" and "NULL" count as missing, so a client that
                    // serialises nulls as strings is treated as sending none.
                    if (item.CustomerPartyRef == null && (item.CustomerPartyCode == null ||
                        item.CustomerPartyCode == "" || item.CustomerPartyCode == "null" || item.CustomerPartyCode == "NULL"))

                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : CustomerPartyRef And CustomerPartyCode Is Null",
                            IsOk = false,
                            Object = "Application Error : CustomerPartyRef And CustomerPartyCode Is Null"
                        };
                    }
                    // The six header totals (Addition, Discount, Duty, NetPrice, Price, Tax) are
                    // checked one by one in this order. Only the first missing one is reported,
                    // and zero is accepted since only null is rejected.
                    if (item.Addition == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Addition Required",
                            IsOk = false,
                            Object = "Application Error : Addition Required"
                        };
                    }
                    if (item.Discount == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Discount Required",
                            IsOk = false,
                            Object = "Application Error : Discount Required"
                        };
                    }
                    if (item.Duty == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Duty Required",
                            IsOk = false,
                            Object = "Application Error : Duty Required"
                        };
                    }
                    if (item.NetPrice == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : NetPrice Required",
                            IsOk = false,
                            Object = "Application Error : NetPrice Required"
                        };
                    }
                    if (item.Price == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Price Required",
                            IsOk = false,
                            Object = "Application Error : Price Required"
                        };
                    }
                    if (item.Tax == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Tax Required",
                            IsOk = false,
                            Object = "Application Error : Tax Required"
                        };
                    }
                    // The party is matched by the DL code OR the party id. When both are given and
                    // point at different parties, QueryFirstOrDefault takes whichever row comes
                    // first, since there is no ORDER BY. A null parameter never matches with "=",
                    // so only the supplied key takes part.
                    string sql = @"SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where (ACC.DL.Code = @Code) OR (GNR.Party.PartyId = @PartyId)";
                    VMParty? party = await cn.QueryFirstOrDefaultAsync<VMParty?>(sql, new { Code = item.CustomerPartyCode, PartyId = item.CustomerPartyRef }, tr);
                    // No match for either key ends the request, even when a CustomerPartyRef was
                    // sent.
                    if (party == null)
                    {
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Customer Party Ref IS NULL",
                            IsOk = false,
                            Object = "Application Error : Customer Party Ref IS NULL"
                        };
                    }
                    // A missing or non-positive ref is filled from the found party. The header
                    // below always uses party.PartyId, even when the caller's ref and the matched
                    // code disagree.
                    if (item.CustomerPartyRef == null || item.CustomerPartyRef <= 0)
                        item.CustomerPartyRef = party.PartyId;
                    // A positive address id is kept only if a GNR.PartyAddress row with that id
                    // exists; otherwise the ?. turns it into null. Zero, negative or null becomes
                    // null as well, so a bad address never fails the request. The query does not
                    // check that the address belongs to the customer.
                    if (item.PartyAddressRef != null && item.PartyAddressRef > 0)
                    {
                        var sqlCustomerPartyAddress = @"Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyAddressId = @PartyAddressId)";
                        var quotationCustomerPartyAddress = await cn.QueryFirstOrDefaultAsync<ViewModelMainQuotation?>(sqlCustomerPartyAddress, new { PartyAddressId = item.PartyAddressRef }, tr);
                        item.PartyAddressRef = quotationCustomerPartyAddress?.PartyAddressRef;
                    }
                    else
                    {
                        item.PartyAddressRef = null;
                    }
                    // A positive Creator is checked against FMK.[User]. If no user has that id,
                    // the caller's value is still kept, and the "?? 1" never applies because
                    // Creator is non-null here.
                    if (item.Creator != null && item.Creator > 0)
                    {
                        var sqlCreator = @"SELECT UserID AS Creator FROM FMK.[User] WHERE (UserId = @UserName)";
                        GenerateQuotationByCode? creator = await cn.QueryFirstOrDefaultAsync<GenerateQuotationByCode?>(sqlCreator, new { UserName = item.Creator ?? 1 }, tr);
                        if (creator != null)
                            item.Creator = creator.Creator;
                    }
                    // Runs after the id check, so a user found by Email (matched against UserName)
                    // overrides any Creator given by id. An unknown email leaves Creator as it
                    // was.
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        var sqlCreator = @"SELECT UserID AS Creator FROM FMK.[User] WHERE (UserName = @UserName)";
                        GenerateQuotationByCode? creator = await cn.QueryFirstOrDefaultAsync<GenerateQuotationByCode?>(sqlCreator, new { UserName = item.Email }, tr);
                        if (creator != null)
                            item.Creator = creator.Creator;
                    }
                    // A missing or non-positive sale type becomes the configured default or 1. The
                    // reserved Number was already computed from the value as sent.
                    if (item.SaleTypeRef == null || item.SaleTypeRef <= 0)
                        item.SaleTypeRef = conf?.DefaultSaleTypeRef ?? 1;
                    // A positive caller-supplied Number wins over the reserved one, so the stored
                    // number need not match what SettId handed out.
                    if (item.Number == null || item.Number <= 0)
                        item.Number = Number;

                    // All money fields are passed through Math.Round with no digits argument,
                    // which rounds to a whole number using banker's rounding: 12.5 becomes 12,
                    // 13.5 becomes 14, 12.6 becomes 13. Because Rate is fixed at 1 and the
                    // currency is the configured default, each InBaseCurrency field equals its
                    // plain counterpart.
                    var quotation = new Quotation();
                    quotation.QuotationId = Id;
                    quotation.SaleTypeRef = item.SaleTypeRef ?? conf?.DefaultSaleTypeRef ?? 1;
                    quotation.Addition = Math.Round(item.Addition ?? 0);
                    quotation.AdditionInBaseCurrency = Math.Round(item.Addition ?? 0);
                    quotation.Closed = false;
                    // CreationDate and LastModificationDate use DateTime.Now, the server's local
                    // time, not UTC.
                    quotation.CreationDate = DateTime.Now;
                    quotation.Creator = item.Creator ?? conf?.DefaultUserRef ?? 1;
                    quotation.CurrencyRef = conf?.DefaultCurrencyRef ?? 1;
                    quotation.CustomerPartyRef = party.PartyId;
                    // Only the calendar day of the request's Date is stored; the time of day is
                    // dropped.
                    quotation.Date = item.Date.Date;
                    quotation.DeliveryLocationRef = 1;
                    quotation.Discount = Math.Round(item.Discount ?? 0);
                    quotation.DiscountInBaseCurrency = Math.Round(item.Discount ?? 0);
                    quotation.Duty = Math.Round(item.Duty ?? 0);
                    quotation.DutyInBaseCurrency = Math.Round(item.Duty ?? 0);
                    // The validity period comes from conf.ExpireDay as text, or "1" when conf or
                    // the setting is null. int.Parse throws on non-numeric text, and the catch
                    // below reports that. Example: ExpireDay "30" with a Date of 14:20 on some day
                    // gives midnight 30 days later.
                    quotation.ExpirationDate = item.Date.Date.AddDays(int.Parse(conf?.ExpireDay ?? "1"));
                    quotation.FiscalYearRef = item.FiscalYearRef ?? conf?.DefaultFiscalYearsRef ?? 1;
                    quotation.LastModificationDate = DateTime.Now;
                    quotation.LastModifier = item.Creator ?? conf?.DefaultUserRef ?? 1;
                    quotation.NetPrice = Math.Round(item.NetPrice ?? 0);
                    quotation.NetPriceInBaseCurrency = Math.Round(item.NetPrice ?? 0);
                    quotation.Number = item.Number ?? Number;
                    quotation.PartyAddressRef = item.PartyAddressRef ?? null;
                    quotation.PaymentRef = null;
                    quotation.Price = Math.Round(item.Price ?? 0);
                    quotation.PriceInBaseCurrency = Math.Round(item.Price ?? 0);
                    // The display name is Name and LastName joined by a space. A null LastName
                    // leaves a trailing space, and the English name is the same text.
                    quotation.CustomerRealName = $"{party.Name} {party.LastName}";
                    quotation.CustomerRealName_En = $"{party.Name} {party.LastName}";
                    quotation.Rate = 1;
                    quotation.ReceiptRef = null;
                    quotation.Tax = Math.Round(item.Tax ?? 0);
                    quotation.TaxInBaseCurrency = Math.Round(item.Tax ?? 0);
                    quotation.Version = 1;
                    quotation.AdditionFactorInBaseCurrency_VatEffective = 0;
                    quotation.AdditionFactorInBaseCurrency_VatIneffective = 0;
                    quotation.AdditionFactor_VatEffective = 0;
                    quotation.AdditionFactor_VatIneffective = 0;
                    quotation.Description = item.Description;

                    // Dapper turns each public property of quotation into a parameter. Guid is not
                    // assigned in this method, so @Guid carries whatever the Quotation type holds
                    // for it. NetPrice and Description are set on the object but are not columns
                    // of this INSERT; only NetPriceInBaseCurrency is stored, and the description
                    // goes to extra data below.
                    var data = new DynamicParameters(quotation);
                    var sql2 = @"INSERT INTO [SLS].[Quotation]
           ([QuotationId]
           ,[CustomerPartyRef]
           ,[CustomerRealName]
           ,[CustomerRealName_En]
           ,[SaleTypeRef]
           ,[PartyAddressRef]
           ,[Number]
           ,[Date]
           ,[ExpirationDate]
           ,[CurrencyRef]
           ,[DeliveryLocationRef]
           ,[Price]
           ,[PriceInBaseCurrency]
           ,[Discount]
           ,[DiscountInBaseCurrency]
           ,[Addition]
           ,[AdditionInBaseCurrency]
           ,[Tax]
           ,[TaxInBaseCurrency]
           ,[Duty]
           ,[DutyInBaseCurrency]
           ,[AdditionFactor_VatEffective]
           ,[AdditionFactorInBaseCurrency_VatEffective]
           ,[AdditionFactor_VatIneffective]
           ,[AdditionFactorInBaseCurrency_VatIneffective]
           ,[NetPriceInBaseCurrency]
           ,[Rate]
           ,[Version]
           ,[Creator]
           ,[CreationDate]
           ,[LastModifier]
           ,[LastModificationDate]
           ,[Closed]
           ,[FiscalYearRef]
           ,[ReceiptRef]
           ,[PaymentRef]
           ,[Guid]
           )
     VALUES
           (@QuotationId
           ,@CustomerPartyRef
           ,@CustomerRealName
			,@CustomerRealName_En
           ,@SaleTypeRef
           , @PartyAddressRef
           ,@Number
           ,@Date
           ,@ExpirationDate
           ,@CurrencyRef
           ,@DeliveryLocationRef
           ,@Price
           ,@PriceInBaseCurrency
           ,@Discount
           ,@DiscountInBaseCurrency
           ,@Addition
           ,@AdditionInBaseCurrency
           ,@Tax
           ,@TaxInBaseCurrency
           ,@Duty
           ,@DutyInBaseCurrency
           ,@AdditionFactor_VatEffective
           ,@AdditionFactorInBaseCurrency_VatEffective
           ,@AdditionFactor_VatIneffective
           ,@AdditionFactorInBaseCurrency_VatIneffective
           ,@NetPriceInBaseCurrency
           ,@Rate
           ,@Version
           ,@Creator
           ,@CreationDate
           ,@LastModifier
           ,@LastModificationDate
           ,@Closed
           ,@FiscalYearRef
           ,@ReceiptRef
           ,@PaymentRef
           ,@Guid
)";
                    // ExecuteAsync returns the number of affected rows. A plain INSERT ... VALUES
                    // affects 1 row, and 0 leads to the failure branch at the end.
                    var res = await cn.ExecuteAsync(sql2, data, tr);
                    if (res != 0)
                    {
                        // The request's Description is stored as an FMK.ExtraData note with its
                        // own reserved id. It is linked back to the quotation through EntityRef =
                        // Id and the entity type name, and written synchronously on the same
                        // connection and transaction.
                        var extraDataId = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", cn, tr);
                        RepositoryExtraData rpextradata = new();
                        rpextradata.InsertData(new ViewModelExtraData()
                        {
                            ExtraDataID = extraDataId,
                            Note = item.Description,
                            Version = 1,
                            EntityRef = Id,
                            EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsQuotation"
                        }, cn, tr);
                        if (item.QuotationItem?.Count > 0)
                        {
                            // Row numbers start at 1 and only advance after a row's insert
                            // succeeds, so stored rows are numbered 1, 2, 3 in request order.
                            int RowID = 1;
                            foreach (var quotationItem in item.QuotationItem)
                            {
                                // Item checks run inside the loop after the header has been
                                // inserted. A bad item at any position rolls back the header, the
                                // extra-data note and every earlier row together, because all of
                                // them share tr.
                                if (quotationItem.ItemRef == null && (quotationItem.Code == null || quotationItem.Code == "" || quotationItem.Code == "null" || quotationItem.Code == "NULL"))
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : ItemRef Or ItemCode Required",
                                        IsOk = false,
                                        Object = "Application Error : ItemRef Or ItemCode Required"
                                    };
                                }
                                // Quantity, Fee, Price, Discount, Addition, Tax, Duty and NetPrice
                                // must each be non-null per item. They are checked in this order,
                                // and zero values pass.
                                if (quotationItem.Quantity == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Quantity Required",
                                        IsOk = false,
                                        Object = "Application Error : Quantity Required"
                                    };
                                }
                                if (quotationItem.Fee == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Fee Required",
                                        IsOk = false,
                                        Object = "Application Error : Fee Required"
                                    };
                                }
                                if (quotationItem.Price == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Price Required",
                                        IsOk = false,
                                        Object = "Application Error : Price Required"
                                    };
                                }
                                if (quotationItem.Discount == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Discount Required",
                                        IsOk = false,
                                        Object = "Application Error : Discount Required"
                                    };
                                }
                                if (quotationItem.Addition == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Addition Required",
                                        IsOk = false,
                                        Object = "Application Error : Addition Required"
                                    };
                                }
                                if (quotationItem.Tax == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Tax Required",
                                        IsOk = false,
                                        Object = "Application Error : Tax Required"
                                    };
                                }

                                if (quotationItem.Duty == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Duty Required",
                                        IsOk = false,
                                        Object = "Application Error : Duty Required"
                                    };
                                }
                                if (quotationItem.NetPrice == null)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : NetPrice Required",
                                        IsOk = false,
                                        Object = "Application Error : NetPrice Required"
                                    };
                                }
                                // A description longer than 255 characters is rejected. A null
                                // description passes, since the ?. comparison is then false.
                                if (quotationItem.Description?.Length > 255)
                                {
                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    return new ApplicationMessages()
                                    {
                                        Code = "404",
                                        ErrorMessage = "Application Error : Description Required",
                                        IsOk = false,
                                        Object = "Application Error : Description Required"
                                    };
                                }
                                // A tracing ref of 0 is stored as NULL rather than as a reference
                                // to row 0.
                                if (quotationItem.TracingRef == 0)
                                    quotationItem.TracingRef = null;
                                // The row id is reserved before the item lookup, so a missing item
                                // still calls the reservation before the rollback.
                                var itemId = SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", cn, tr);
                                try
                                {
                                    // The item is found by ItemID OR Code, with the same first-row
                                    // rule as the party lookup. A null key matches nothing.
                                    sql = @"SELECT ItemID,Type,UnitsRatio FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code";
                                    var item_v = await cn.QueryFirstOrDefaultAsync<ViewItem?>(sql, new { Code = quotationItem.Code, ItemID = quotationItem.ItemRef }, tr);
                                    if (item_v == null)
                                    {
                                        await tr.RollbackAsync();
                                        await cn.CloseAsync();
                                        return new ApplicationMessages()
                                        {
                                            Code = "404",
                                            ErrorMessage = "Application Error : Item Not Found",
                                            IsOk = false,
                                            Object = "Application Error : Item Not Found"
                                        };
                                    }
                                    if (item_v != null)
                                    {
                                        // When the item has a positive UnitsRatio, the quantity
                                        // sent is kept as SecondaryQuantity and Quantity becomes
                                        // that value times the ratio. Example: 3 entered with
                                        // UnitsRatio 12 stores SecondaryQuantity 3 and Quantity
                                        // 36. Without a positive ratio, SecondaryQuantity is
                                        // cleared and Quantity stays as sent.
                                        if (item_v.UnitsRatio > 0 && item_v.UnitsRatio != null)
                                        {
                                            // This writes into the request's own item object, so
                                            // the caller sees the converted quantities afterwards.
                                            quotationItem.SecondaryQuantity = quotationItem.Quantity;
                                            quotationItem.Quantity = quotationItem.Quantity * decimal.Parse((item_v.UnitsRatio ?? 1).ToString());
                                        }
                                        else
                                        {
                                            quotationItem.SecondaryQuantity = null;
                                        }
                                    }
                                    // Row amounts are rounded to whole numbers just as in the
                                    // header. Unlike the header, AdditionInBaseCurrency is set to
                                    // zero here rather than to the rounded addition.
                                    // Discount-rate, aggregate and price-info fields all start at
                                    // zero.
                                    var quotationItem_v = new DataModelQuotationItem();
                                    quotationItem_v.QuotationItemID = itemId;
                                    quotationItem_v.QuotationRef = Id;
                                    quotationItem_v.RowID = RowID;
                                    quotationItem_v.ItemRef = item_v!.ItemID;
                                    quotationItem_v.Quantity = quotationItem.Quantity ?? 1;
                                    quotationItem_v.SecondaryQuantity = quotationItem.SecondaryQuantity;
                                    quotationItem_v.Description = quotationItem.Description;
                                    quotationItem_v.Fee = quotationItem.Fee ?? 1;
                                    quotationItem_v.Addition = Math.Round(quotationItem.Addition ?? 0);
                                    quotationItem_v.AdditionFactorInBaseCurrency_VatEffective = 0;
                                    quotationItem_v.AdditionFactorInBaseCurrency_VatIneffective = 0;
                                    quotationItem_v.AdditionFactor_VatEffective = 0;
                                    quotationItem_v.AdditionFactor_VatIneffective = 0;
                                    quotationItem_v.AdditionInBaseCurrency = decimal.Zero;
                                    quotationItem_v.AggregateAmountDiscountRate = 0;
                                    quotationItem_v.AggregateAmountPercentDiscount = 0;
                                    quotationItem_v.AggregateAmountPriceDiscount = 0;
                                    quotationItem_v.CustomerDiscount = quotationItem.CustomerDiscount ?? 0;
                                    quotationItem_v.CustomerDiscountRate = quotationItem.CustomerDiscountRate ?? 0;
                                    quotationItem_v.Description_En = quotationItem.Description;
                                    quotationItem_v.Discount = Math.Round(quotationItem.Discount ?? 0);
                                    quotationItem_v.DiscountInBaseCurrency = Math.Round(quotationItem.Discount ?? 0);
                                    quotationItem_v.DutyInBaseCurrency = Math.Round(quotationItem.Duty ?? 0);
                                    quotationItem_v.Duty = Math.Round(quotationItem.Duty ?? 0);
                                    quotationItem_v.IsAggregateDiscountInvoiceItem = false;
                                    quotationItem_v.IsReadyForProductOrder = false;
                                    quotationItem_v.NetPriceInBaseCurrency = Math.Round(quotationItem.NetPrice ?? 0);
                                    quotationItem_v.Price = Math.Round(quotationItem.Price ?? 0);
                                    quotationItem_v.PriceInBaseCurrency = Math.Round(quotationItem.Price ?? 0);
                                    quotationItem_v.PriceInfoDiscountRate = decimal.Zero;
                                    quotationItem_v.PriceInfoPercentDiscount = decimal.Zero;
                                    quotationItem_v.PriceInfoPriceDiscount = decimal.Zero;
                                    quotationItem_v.Rate = decimal.One;
                                    quotationItem_v.Tax = Math.Round(quotationItem.Tax ?? 0);
                                    quotationItem_v.TaxInBaseCurrency = Math.Round(quotationItem.Tax ?? 0);
                                    quotationItem_v.UsedQuantity = 0;
                                    quotationItem_v.TracingRef = quotationItem.TracingRef ?? null;
                                    // The stock is taken from the item, then from the configured
                                    // default, then 1.
                                    quotationItem_v.StockRef = quotationItem.StockRef ?? conf?.DefaultStockRef ?? 1;
                                    quotationItem_v.ProductPackRef = null;
                                    quotationItem_v.DiscountQuotationItemRef = null;
                                    quotationItem_v.ProductPackQuantity = null;

                                    // The row's public properties become the INSERT parameters,
                                    // the same way as for the header.
                                    var adata = new DynamicParameters(quotationItem_v);

                                    // For items whose Type is 2, StockRef and SecondaryQuantity
                                    // are added again by name as NULL, so those columns are sent
                                    // empty. Quantity has already been multiplied by UnitsRatio
                                    // above for such items.
                                    if (item_v.Type == 2)
                                    {
                                        adata.Add("StockRef", null);
                                        adata.Add("SecondaryQuantity", null);
                                    }



                                    var asql = @"INSERT INTO [SLS].[QuotationItem]
           ([QuotationItemID]
           ,[QuotationRef]
           ,[RowID]
           ,[ItemRef]
           ,[TracingRef]
           ,[StockRef]
           ,[Quantity]
           ,[SecondaryQuantity]
           ,[Fee]
           ,[Price]
           ,[PriceInBaseCurrency]
           ,[Discount]
           ,[DiscountInBaseCurrency]
           ,[PriceInfoDiscountRate]
           ,[CustomerDiscountRate]
           ,[Addition]
           ,[AdditionInBaseCurrency]
           ,[Tax]
           ,[TaxInBaseCurrency]
           ,[Duty]
           ,[DutyInBaseCurrency]
           ,[NetPriceInBaseCurrency]
           ,[Rate]
           ,[UsedQuantity]
           ,[Description]
           ,[Description_En] 
           ,[PriceInfoPriceDiscount]
           ,[PriceInfoPercentDiscount]
           ,[CustomerDiscount]
           ,[ProductPackRef]
           ,[ProductPackQuantity]
           ,[AggregateAmountDiscountRate]
           ,[AggregateAmountPriceDiscount]
           ,[AggregateAmountPercentDiscount]
           ,[AdditionFactor_VatEffective]
           ,[AdditionFactorInBaseCurrency_VatEffective]
           ,[AdditionFactor_VatIneffective]
           ,[AdditionFactorInBaseCurrency_VatIneffective]
           ,[IsAggregateDiscountInvoiceItem]
           ,[IsReadyForProductOrder])
     VALUES
           (@QuotationItemID 
           ,@QuotationRef 
           ,@RowID 
           ,@ItemRef 
           ,@TracingRef 
           ,@StockRef 
           ,@Quantity 
           ,@SecondaryQuantity 
           ,@Fee 
           ,@Price 
           ,@PriceInBaseCurrency 
           ,@Discount 
           ,@DiscountInBaseCurrency 
           ,@PriceInfoDiscountRate 
           ,@CustomerDiscountRate 
           ,@Addition 
           ,@AdditionInBaseCurrency 
           ,@Tax 
           ,@TaxInBaseCurrency 
           ,@Duty 
           ,@DutyInBaseCurrency 
           ,@NetPriceInBaseCurrency 
           ,@Rate 
           ,@UsedQuantity 
           ,@Description 
		   ,@Description_En 
           ,@PriceInfoPriceDiscount 
           ,@PriceInfoPercentDiscount 
           ,@CustomerDiscount 
           ,@ProductPackRef 
           ,@ProductPackQuantity 
           ,@AggregateAmountDiscountRate 
           ,@AggregateAmountPriceDiscount 
           ,@AggregateAmountPercentDiscount 
           ,@AdditionFactor_VatEffective 
           ,@AdditionFactorInBaseCurrency_VatEffective 
           ,@AdditionFactor_VatIneffective 
           ,@AdditionFactorInBaseCurrency_VatIneffective 
           ,@IsAggregateDiscountInvoiceItem 
           ,@IsReadyForProductOrder)";
                                    var resItem = await cn.ExecuteAsync(asql, adata, tr);

                                }
                                catch (Exception ex)
                                {

                                    // A failure while inserting a row rolls back the whole
                                    // quotation. It is then rethrown as a new Exception carrying
                                    // only the message, preferring the inner exception's message.
                                    // The original exception type and stack trace are not kept.
                                    var finallException = ex;

                                    await tr.RollbackAsync();
                                    await cn.CloseAsync();
                                    if (finallException!.InnerException != null)
                                        throw new Exception("Application Error : " + finallException.InnerException.Message);
                                    else
                                        throw new Exception("Application Error : " + finallException.Message);
                                }
                                RowID = RowID + 1;
                            }
                            // The commit happens only after every item has been inserted, so
                            // partial quotations are never committed.
                            await tr.CommitAsync();
                            await cn.CloseAsync();
                            // The success payload packs the new id and the number used into one
                            // string. Example: Id 501 with Number 1203 gives "501&1203".
                            return new ApplicationMessages()
                            {
                                Code = "200",
                                ErrorMessage = "Success",
                                IsOk = true,
                                Object = $"{Id}&{(item.Number ?? Number)}",
                            };
                        }
                        else
                        {
                            await tr.RollbackAsync();
                            await cn.CloseAsync();
                            return new ApplicationMessages()
                            {
                                Code = "404",
                                ErrorMessage = "Application Error : QuotationItem Not Count",
                                IsOk = false,
                                Object = "Application Error : QuotationItem Not Count"
                            };
                        }
                    }
                    else
                    {
                        // Reached when the header INSERT reports zero affected rows. The count is
                        // appended to the message.
                        await tr.RollbackAsync();
                        await cn.CloseAsync();
                        return new ApplicationMessages()
                        {
                            Code = "404",
                            ErrorMessage = "Application Error : Insert Quotation Failed : " + res,
                            IsOk = false,
                            Object = "Application Error : Insert Quotation Failed : " + res,
                        };
                    }
                }
                catch (Exception ex)
                {
                    // Handles exceptions from validation lookups, the header insert, int.Parse and
                    // the row loop. It rolls back, closes and rethrows with the "Application Error
                    // : " prefix, using the inner exception's message when there is one.
                    var finallException = ex;
                    await tr.RollbackAsync();
                    await cn.CloseAsync();
                    if (finallException!.InnerException != null)
                        throw new Exception("Application Error : " + finallException.InnerException.Message);
                    else
                        throw new Exception("Application Error : " + finallException.Message);
                }
            }
            catch (Exception ex)
            {
                // Final wrapping for everything thrown above. Only the message text is carried
                // over, and the caught exception is not attached as InnerException.
                if (ex.InnerException != null)
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                throw new Exception("Application Error : " + ex.Message);
            }
        }
    }
}
