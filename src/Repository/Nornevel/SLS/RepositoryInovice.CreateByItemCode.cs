/*
 * Creates a sales invoice with its item rows inside one SQL Server transaction and reports the
 * outcome as a string. The Create method validates the request and resolves the customer, address
 * and creator against the database. It then reserves ids and an invoice number, and reads the
 * newest FMK.Version row to choose one of three insert layouts for the invoice header, its note
 * row and its items. On success it commits and returns the invoice id and number joined by "&".
 * Rejected input comes back as a string starting with "Application Error", and database failures
 * are rethrown as exceptions with the same prefix.
 */
using Dapper;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Options;
using LorviVan.Controllers;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Nornevel.FMK;
using LorviVan.Services.GNR;
using LorviVan.ViewModels.Nornevel;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Edits the request in place. PartyAddressRef, CustomerPartyRef and Creator on item are
        /// overwritten during resolution, so a caller that reuses the object afterwards sees the
        /// resolved values. The result is either "InvoiceId&amp;Number", for example "1520&amp;37",
        /// or a message string. Only the "Application Error" prefix tells the two apart.
        /// </summary>
        public async Task<string> Create(ViewModels.Ixvira.GenerateInvoiceByItemCode item)
        {
            // The connection is created outside the try so that the catch and finally blocks below
            // can reach it and close it on every exit path.
            SqlConnection sql = new SqlConnection(__connectionstring);
            try
            {

                // A freshly constructed SqlConnection is Closed, so this test always opens it
                // here. A failure to open lands in the outermost catch, which closes the
                // connection and rethrows with the prefix.
                if (sql.State == System.Data.ConnectionState.Closed)
                    await sql.OpenAsync();

                // The id reservations, lookups and inserts below are passed t. Their work stays
                // pending until CommitAsync runs. A path that ends without a commit leaves that
                // work to be undone, either by an explicit rollback or by the connection being
                // closed in the finally block.
                SqlTransaction t = sql.BeginTransaction();

                // The configuration supplies the fallbacks used throughout: fiscal year, sale
                // type, currency, default user, default stock and SLDLRef. It is read once here
                // and shared by all three layouts.
                var nornevelConfiguration = NornevelConfiguration.GetNornevelConfiguration();

                // The invoice id is reserved on sql inside t before any validation, so a request
                // that is rejected below has already gone through this call. The same id later
                // becomes the header's InvoiceId, the note's EntityRef and each item's InvoiceRef.
                int InvoiceID = SettId.GetNextIdAndUpdateTrans("SLS.Invoice", sql, t, 1);
                // The number is looked up per fiscal year and sale type. Each is taken from the
                // request or, when null, from the configuration defaults, and the header applies
                // the same fallbacks again, so both uses agree.
                int Number = SettId.GetNumberTrans("[SLS].[Invoice]", item.FiscalYearsRef ?? nornevelConfiguration.DefaultFiscalYearsRef, null, item.SaleTypeRef ?? nornevelConfiguration.DefaultSaleTypeRef,
                 "SG.Sales.InvoiceManagement.Common.InvoiceRow", sql, t);
                // When the lookup yields 0, a random number takes its place. Random.Next excludes
                // its upper bound, so the value lies between 10000 and 999989 inclusive. Any
                // non-zero result from the lookup is kept as it is.
                Random rand = new Random();
                if (Number == 0)
                {
                    Number = rand.Next(10000, 999990);
                }

                // This inner try covers everything from validation to commit. Its catch rolls back
                // t while it is still live and then rethrows. The plain returns inside it do not
                // pass through that catch.
                try
                {
                    // A customer must be identified by CustomerPartyRef or by a usable
                    // CustomerPartyCode. A code that is null, empty, "NULL" or "null" counts as
                    // missing, but other spellings such as "Null" or a single space pass and are
                    // looked up as given. This return and the six after it leave t pending, and
                    // the finally block's close ends it.
                    if ((!item.CustomerPartyRef.HasValue && (item.CustomerPartyCode == null || item.CustomerPartyCode == "" || item.CustomerPartyCode == "NULL" || item.CustomerPartyCode == "null")))
                    {
                        return "Application Error : CustomerPartyRef And CustomerPartyCode Is Null";
                    }

                    // The six header amounts must each be present. They are checked in the order
                    // Addition, Discount, Duty, NetPrice, Price, Tax, and only the first missing
                    // one is reported. Price and NetPrice are cast to decimal when the header is
                    // built, and that cast throws on null, so these checks must stay ahead of it.
                    if (item.Addition == null)
                    {
                        return "Application Error : Addition Required";
                    }
                    if (item.Discount == null)
                    {
                        return "Application Error : Discount Required";
                    }
                    if (item.Duty == null)
                    {
                        return "Application Error : Duty Required";
                    }
                    if (item.NetPrice == null)
                    {
                        return "Application Error : NetPrice Required";
                    }
                    if (item.Price == null)
                    {
                        return "Application Error : Price Required";
                    }
                    if (item.Tax == null)
                    {
                        return "Application Error : Tax Required";
                    }

                    // A given PartyAddressRef is kept only if a GNR.PartyAddress row carries that
                    // id. Otherwise the first address of CustomerPartyRef is used, and if there is
                    // none the address is cleared to null. This branch does not resolve
                    // CustomerPartyRef from the code.
                    if (item.PartyAddressRef != null)
                    {
                        string Query = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyAddressId = @PartyAddressId)";
                        // FirstOrDefault takes the first mapped row, or null when the id matches
                        // nothing. The query runs on t, so it sees rows written earlier in the
                        // same transaction.
                        ViewModels.Ixvira.ViewModelMainQuotation vwCheckPartyAddressId = sql.Query<ViewModels.Ixvira.ViewModelMainQuotation>(Query, new { PartyAddressId = item.PartyAddressRef }, t).FirstOrDefault();
                        if (vwCheckPartyAddressId != null)
                        {
                            item.PartyAddressRef = vwCheckPartyAddressId.PartyAddressRef;
                        }
                        else
                        {
                            // When only CustomerPartyCode was supplied, CustomerPartyRef is still
                            // null here. SQL evaluates PartyRef = NULL as unknown, so the query
                            // returns no row and the address ends up null.
                            string Query2 = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = @PartyRef)";
                            ViewModels.Ixvira.ViewModelMainQuotation vwCheckPartyAddressIdFways = sql.Query<ViewModels.Ixvira.ViewModelMainQuotation>(Query2, new { PartyRef = item.CustomerPartyRef }, t).FirstOrDefault();
                            if (vwCheckPartyAddressIdFways != null)
                            {
                                item.PartyAddressRef = vwCheckPartyAddressIdFways.PartyAddressRef;
                            }
                            else
                            {
                                item.PartyAddressRef = null;
                            }
                        }
                    }
                    else
                    {
                        // With no address given, a missing CustomerPartyRef is first filled in
                        // from the code by joining ACC.DL to GNR.Party on DLRef. If no party has
                        // that code, QueryFirstOrDefault returns null, and the address query below
                        // then finds nothing.
                        if (item.CustomerPartyRef == null)
                        {
                            string QueryCustomerPartyRef = "SELECT GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE (ACC.DL.Code = @Code)";
                            item.CustomerPartyRef = sql.QueryFirstOrDefault<int?>(QueryCustomerPartyRef, new { Code = item.CustomerPartyCode }, t);
                        }


                        // The first address row of the resolved party becomes PartyAddressRef.
                        // There is no ORDER BY, so when a party has several addresses, the query
                        // does not fix which one comes first.
                        string Query = "Select PartyAddressId as PartyAddressRef FROM GNR.PartyAddress WHERE (PartyRef = @PartyRef)";
                        ViewModels.Ixvira.ViewModelMainQuotation vwCheckPartyAddressId = sql.Query<ViewModels.Ixvira.ViewModelMainQuotation>(Query, new { PartyRef = item.CustomerPartyRef }, t).FirstOrDefault();
                        if (vwCheckPartyAddressId != null)
                        {
                            item.PartyAddressRef = vwCheckPartyAddressId.PartyAddressRef;
                        }
                        else
                        {
                            item.PartyAddressRef = null;
                        }
                    }

                    // A positive Creator is kept whether or not the user exists. The lookup only
                    // copies back the id read from FMK.[User], which equals the input when a row
                    // is found. A Creator of zero or below skips the lookup and stays as given,
                    // and reaches the header, because ?? later replaces only null.
                    if (item.Creator != null && item.Creator > 0)
                    {
                        ViewModels.Ixvira.GenerateQuotationByCode vwcheckUserId = sql.QueryFirstOrDefault<ViewModels.Ixvira.GenerateQuotationByCode>("SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserId = @UserId)", new { UserId = item.Creator }, t);

                        if (vwcheckUserId != null)
                        {
                            item.Creator = vwcheckUserId.Creator;

                        }

                    }

                    // An Email that matches a UserName overrides Creator. For example, Creator 12
                    // together with an email belonging to user 40 yields Creator 40. An email with
                    // no matching user leaves Creator unchanged.
                    if (!string.IsNullOrEmpty(item.Email))
                    {
                        ViewModels.Ixvira.GenerateQuotationByCode vwcheckUserId = sql.QueryFirstOrDefault<ViewModels.Ixvira.GenerateQuotationByCode>("SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserName = @UserName)", new { UserName = item.Email }, t);

                        if (vwcheckUserId != null)
                        {
                            item.Creator = vwcheckUserId.Creator;

                        }
                    }

                    // The party is fetched again by code or id, and this row, not the request,
                    // supplies the header's CustomerPartyRef and name. When both values are given,
                    // a match on either is enough, and without ORDER BY the first returned row is
                    // used. The name is joined with one space, so Name "A" with a null LastName
                    // gives "A ".
                    VMParty Party = sql.QueryFirstOrDefault<VMParty>("SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where ACC.DL.Code = @Code OR GNR.Party.PartyId = @PartyId", new { Code = item.CustomerPartyCode, PartyId = item.CustomerPartyRef }, t);

                    if (Party != null)
                    {
                        // The newest FMK.Version row by CreationDate decides the layout. TOP (100)
                        // PERCENT keeps every row, and QueryFirstOrDefault takes the first. If the
                        // table is empty, v is null and reading its fields throws; the inner catch
                        // then rolls back t and rethrows.
                        string con = "SELECT TOP (100) PERCENT Major, Minor, Build, Revision FROM FMK.Version ORDER BY CreationDate DESC";

                        var v = sql.QueryFirstOrDefault<GetVersionController.ViewModelVerson>(con, null, t);


                        // The four parts are compared as an ordered version. Versions above 6.0.0.0
                        // map to 6001, versions from 5.8.8.0 up to 6.0.0.0 map to 5880, and older
                        // versions map to 0, so the ranges below select the matching layout.
                        System.Version schemaVersion = new System.Version(v.Major, v.Minor, v.Build, v.Revision);
                        int version = schemaVersion > new System.Version(6, 0, 0, 0) ? 6001 : schemaVersion >= new System.Version(5, 8, 8, 0) ? 5880 : 0;
                        // Only versions above 6.0.0.0 use the insert that also writes Description
                        // and SettlementType. Version 6.0.0.0 itself fails both this test and the
                        // next one, so it takes the last branch.
                        if (version > 6000)
                        {
                            // Header for the newest layout, used when the stored version is above
                            // 6.0.0.0. Most base-currency fields copy the document amounts, with
                            // Rate fixed at 1. This is the only layout that takes CurrencyRef from
                            // the request.
                            Model.Nornevel.Invoice R1 = new Model.Nornevel.Invoice();
                            // Date keeps only the calendar day of the server's local clock, while
                            // CreationDate and LastModificationDate hold the full local time of
                            // this call.
                            R1.Date = DateTime.Now.Date;
                            R1.FiscalYearRef = item.FiscalYearsRef ?? nornevelConfiguration.DefaultFiscalYearsRef;
                            R1.SaleTypeRef = item.SaleTypeRef ?? nornevelConfiguration.DefaultSaleTypeRef;
                            R1.PartyAddressRef = item.PartyAddressRef;
                            R1.CustomerRealName = Party.Name + " " + Party.LastName;
                            R1.CustomerRealName_En = Party.Name + " " + Party.LastName;
                            R1.Addition = item.Addition;
                            R1.CustomerPartyRef = Party.PartyId;
                            // These casts cannot throw, because Price and NetPrice were checked
                            // for null before this point.
                            R1.Price = (decimal)item.Price;
                            R1.PriceInBaseCurrency = (decimal)item.Price;
                            R1.Discount = item.Discount;
                            R1.AdditionInBaseCurrency = 0;
                            R1.Tax = item.Tax;
                            R1.TaxInBaseCurrency = item.Tax;
                            R1.Duty = item.Duty;
                            R1.NetPriceInBaseCurrency = (decimal)item.NetPrice;
                            R1.NetPrice = item.NetPrice;
                            R1.Number = Number;
                            // The request's CurrencyRef is used when present, otherwise the
                            // configured default. The other two layouts always use the default.
                            R1.CurrencyRef = item.CurrencyRef ?? nornevelConfiguration.DefaultCurrencyRef;
                            R1.DeliveryLocationRef = 1;
                            R1.CreationDate = DateTime.Now;
                            // Creator and LastModifier fall back to DefaultUserRef only when
                            // Creator is still null after the resolution steps above, so both
                            // fields always carry the same user.
                            R1.Creator = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.BaseOnInventoryDelivery = false;
                            R1.Version = 1;
                            R1.State = 1;
                            // SLRef falls back to 1 when the configuration leaves SLDLRef null.
                            // DeliveryLocationRef, State, Version and Rate are fixed at 1 in every
                            // layout.
                            R1.SLRef = nornevelConfiguration.SLDLRef ?? 1;
                            R1.Rate = 1;
                            R1.QuotationRef = item.QuotationRef;
                            R1.LastModifier = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.LastModificationDate = DateTime.Now;
                            R1.DiscountInBaseCurrency = item.Discount;
                            R1.AdditionFactorInBaseCurrency_VatEffective = 0;
                            R1.AdditionFactor_VatEffective = 0;
                            R1.AdditionFactorInBaseCurrency_VatIneffective = 0;
                            R1.AdditionFactor_VatIneffective = 0;
                            R1.InvoiceId = InvoiceID;
                            R1.DutyInBaseCurrency = item.Duty;
                            // SettlementType is written by this layout and the middle one.
                            // ShouldControlCustomerCredit is set to true here and in the middle
                            // layout, but is left unassigned in the oldest one.
                            R1.SettlementType = 1;
                            R1.ShouldControlCustomerCredit = true;
                            // Line breaks become <br>. The order of replacement matters: "a\r\nb"
                            // becomes "a<br>b", whereas replacing "\n" first would leave
                            // "a\r<br>b". A null Description stays null, because ?. skips the
                            // whole chain.
                            R1.Description = item.Description?.Replace("\r\n", "<br>")
                                                                .Replace("\n", "<br>");

                            // Dapper turns the public properties of R1 into named parameters, so
                            // every @name in the insert must match a property name. Properties
                            // that the SQL does not name, such as NetPrice, play no part in the
                            // statement.
                            DynamicParameters par = new DynamicParameters(R1);

                            string QueryInvoice = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef],[PartyAddressRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[SettlementType], [Description]) VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @PartyAddressRef, @Number, @Date, @CurrencyRef, @SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery, @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @SettlementType ,@Description)";

                            // An INSERT returns no result set, so ExecuteScalarAsync yields null
                            // on success, and a SQL error throws into the catch instead. The
                            // "Insert Invoice Failed" branch is taken only if the statement does
                            // return a first value.
                            var InvoiceError = await sql.ExecuteScalarAsync<string>(QueryInvoice, par, t);

                            if (InvoiceError == null)
                            {
                                // A second id is reserved, this time for FMK.ExtraData, on the
                                // same connection and transaction. It becomes the key of the note
                                // row.
                                int ExtradataID = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", sql, t, 1);

                                // The extra data row is written through another repository, on this
                                // connection and in the transaction t, so the rollbacks in this
                                // method undo it.
                                RepositoryExtraData repositoryExtraData = new RepositoryExtraData();

                                // The note holds the header description with the same <br>
                                // conversion and points to the invoice through EntityRef.
                                // EntityTypeName is a fixed string that is passed through as
                                // given.
                                repositoryExtraData.InsertData(new ViewModelExtraData
                                {
                                    ExtraDataID = ExtradataID,
                                    Note = item.Description?.Replace("\r\n", "<br>")
                                                           .Replace("\n", "<br>"),
                                    Version = 1,
                                    EntityRef = InvoiceID,
                                    EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsInvoice"
                                }, sql, t);

                                // A request with no item rows skips this block and ends in the
                                // rollback branch below with the "Item Not Found" message, so this
                                // layout commits only invoices that have rows. If InvoiceItem is
                                // null, reading Count throws and the inner catch rolls back.
                                if (item.InvoiceItem.Count > 0)
                                {
                                    // RowID numbers the rows 1, 2, 3 in list order. It is
                                    // incremented only after a row is inserted, and any failure
                                    // leaves the loop, so the stored RowIDs have no gaps.
                                    int InvoiceItemRowId = 1;
                                    foreach (var itemD in item.InvoiceItem)
                                    {
                                        // An InvoiceItemID is reserved before the row is
                                        // validated, so a row that the checks below reject has
                                        // already gone through this call on t.
                                        int InvoiceItemID = SettId.GetNextIdAndUpdateTrans("SLS.InvoiceItem", sql, t, 1);

                                        try
                                        {
                                            // The row checks repeat the header ones and add
                                            // Quantity and Fee, reporting only the first missing
                                            // amount. These returns come before any rollback call,
                                            // so, as with the header checks, they leave t pending
                                            // for the finally block.
                                            if (itemD.Quantity == null)
                                            {
                                                return "Application Error : Quantity Required";
                                            }
                                            if (itemD.Fee == null)
                                            {
                                                return "Application Error : Fee Required";
                                            }
                                            if (itemD.Price == null)
                                            {
                                                return "Application Error : Price Required";
                                            }
                                            if (itemD.Discount == null)
                                            {
                                                return "Application Error : Discount Required";
                                            }
                                            if (itemD.Addition == null)
                                            {
                                                return "Application Error : Addition Required";
                                            }
                                            if (itemD.Tax == null)
                                            {
                                                return "Application Error : Tax Required";
                                            }
                                            if (itemD.Duty == null)
                                            {
                                                return "Application Error : Duty Required";
                                            }
                                            if (itemD.NetPrice == null)
                                            {
                                                return "Application Error : NetPrice Required";
                                            }
                                            // Description is limited to 255 characters unless it
                                            // is null, empty, "null" or "NULL". The length is
                                            // measured before newlines are converted, and each
                                            // lone "\n" becomes four characters, so 250 characters
                                            // with three line breaks are stored as 259.
                                            if (!(itemD.Description == null || itemD.Description == "" || itemD.Description == "null" || itemD.Description == "NULL") && itemD.Description.Length > 255)
                                            {
                                                return "Application Error : Max Length Description :" + 255;
                                            }
                                            // The item is matched by Code or by ItemID. When both
                                            // are given and match different items, the first
                                            // returned row is used. Type is read alongside the id
                                            // so that the stock can be chosen below.
                                            string Query = "SELECT ItemID,Type FROM [INV].[Item] Where Code = @Code OR ItemID = @ItemID";

                                            var itemMdoel = sql.QueryFirstOrDefault<ViewModels.Ixvira.ViewItem>(Query, new { Code = itemD.Code, ItemID = itemD.ItemRef }, t);

                                            // The row copies the request amounts. Discount,
                                            // Addition, Duty, Price and NetPrice are repeated into
                                            // their base-currency fields at Rate 1, and the
                                            // discount breakdown and bank-fee fields are set to
                                            // zero. CustomerDiscount and CustomerDiscountRate
                                            // default to 0 when absent.
                                            if (itemMdoel != null)
                                            {
                                                //SLS.InvoiceItem
                                                Model.Nornevel.InvoiceItem invoiceItemModel = new Model.Nornevel.InvoiceItem
                                                {
                                                    InvoiceItemID = InvoiceItemID,
                                                    RowID = InvoiceItemRowId,
                                                    Tax = itemD.Tax,
                                                    Duty = itemD.Duty,
                                                    DutyInBaseCurrency = itemD.Duty,
                                                    NetPrice = itemD.NetPrice,
                                                    AdditionFactorInBaseCurrency_VatEffective = 0,
                                                    AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                    AdditionFactor_VatEffective = 0,
                                                    AdditionFactor_VatIneffective = 0,
                                                    Addition = itemD.Addition,
                                                    AdditionInBaseCurrency = itemD.Addition,
                                                    AggregateAmountDiscountRate = 0,
                                                    AggregateAmountPercentDiscount = 0,
                                                    AggregateAmountPriceDiscount = 0,
                                                    CustomerDiscount = itemD.CustomerDiscount ?? 0,
                                                    CustomerDiscountRate = itemD.CustomerDiscountRate ?? 0,
                                                    Description = itemD.Description?.Replace("\r\n", "<br>")
                                                                                    .Replace("\n", "<br>"),
                                                    Description_En = itemD.Description?.Replace("\r\n", "<br>")
                                                                                        .Replace("\n", "<br>"),
                                                    Discount = itemD.Discount ?? 0,
                                                    DiscountInBaseCurrency = itemD.Discount ?? 0,
                                                    Fee = itemD.Fee ?? 0,
                                                    InvoiceRef = InvoiceID,
                                                    ItemRef = itemMdoel.ItemID,
                                                    NetPriceInBaseCurrency = itemD.NetPrice ?? 0,
                                                    Price = itemD.Price ?? 0,
                                                    PriceInBaseCurrency = itemD.Price ?? 0,
                                                    PriceInfoDiscountRate = 0,
                                                    PriceInfoPercentDiscount = 0,
                                                    PriceInfoPriceDiscount = 0,
                                                    Quantity = itemD.Quantity ?? 0,
                                                    BankFeeForCurrencySaleInBaseCurrency = 0,
                                                    TaxInBaseCurrency = 0,
                                                    Rate = 1,
                                                    BankFeeForCurrencySale = 0

                                                };

                                                // The properties of invoiceItemModel become
                                                // parameters, and StockRef is then added explicitly
                                                // so that its value can depend on the item's type.
                                                DynamicParameters parItems = new DynamicParameters(invoiceItemModel);

                                                // Items of Type 2 get a null StockRef. Any other
                                                // type takes the row's StockRef, or DefaultStockRef
                                                // when that is null. For example, a Type 1 item with
                                                // no StockRef receives the configured default.
                                                if (itemMdoel.Type == 2)
                                                {
                                                    parItems.Add("StockRef", null);
                                                }
                                                else
                                                {
                                                    parItems.Add("StockRef", itemD.StockRef ?? nornevelConfiguration.DefaultStockRef);
                                                }

                                                // Only this layout's item insert writes the two
                                                // bank-fee columns. The middle and oldest layouts
                                                // leave them out of their statements.
                                                string QueryInvoiceItem = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En] ,[BankFeeForCurrencySale] , [BankFeeForCurrencySaleInBaseCurrency]) VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef, @TracingRef, @StockRef, @Quantity, @Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, @CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate,@Description,@Description_En ,@BankFeeForCurrencySale,@BankFeeForCurrencySaleInBaseCurrency)";

                                                // As with the header, the scalar result is not
                                                // inspected. An insert failure surfaces as an
                                                // exception and reaches the catch below.
                                                int? InvoiceItemError = sql.ExecuteScalar<int?>(QueryInvoiceItem, parItems, t);
                                            }
                                            else
                                            {

                                                // An unknown item rolls back the whole invoice,
                                                // including the header, the note and any rows
                                                // inserted in earlier iterations, and the method
                                                // returns a message instead of throwing.
                                                await t.RollbackAsync();
                                                return "Application Error : Item Not Found";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // A failure on any row rolls back t and rethrows with
                                            // the prefix. The new exception has no inner
                                            // exception, so the enclosing catch adds the prefix
                                            // again without a second rollback, and the outermost
                                            // catch adds it once more. The message then reads
                                            // "Application Error : " three times before the
                                            // original text.
                                            await t.RollbackAsync();
                                            if (ex.InnerException != null)
                                            {
                                                throw new Exception("Application Error : " + ex.InnerException.Message);
                                            }
                                            else
                                            {
                                                throw new Exception("Application Error : " + ex.Message);
                                            }
                                        }

                                        // Advanced only after the row's insert, so the next row's
                                        // RowID follows directly.
                                        InvoiceItemRowId++;
                                    }

                                    // The commit happens only after every row is inserted. This
                                    // layout then closes the connection itself; the finally block
                                    // closes it again, which has no effect on an already closed
                                    // SqlConnection.
                                    await t.CommitAsync();
                                    await sql.CloseAsync();

                                    // The id and number are joined with "&", so InvoiceID 1520 and
                                    // Number 37 give "1520&37".
                                    return InvoiceID + "&" + Number;
                                }
                                else
                                {
                                    // After the rollback, rows are also deleted through a separate
                                    // service. The targets are this invoice's own note and header
                                    // ids.
                                    await t.RollbackAsync();

                                    /// حذف رکورد های اضافه شده در دیتابیس حسابداری
                                    int Temp1 = ExtradataID;
                                    int Temp2 = InvoiceID;

                                    // The service is given a table, a key column and an id: first
                                    // the invoice row by InvoiceId, then the note row by
                                    // ExtraDataId. Temp2 holds the invoice id and Temp1 the note
                                    // id. Neither call is passed sql or t.
                                    IServicesQuatationRoolBack.RoolBack("[SLS].Invoice", "InvoiceId", Temp2);
                                    IServicesQuatationRoolBack.RoolBack("[FMK].ExtraData", "ExtraDataId", Temp1);

                                    // An empty item list is reported with the same message as an
                                    // unknown item.
                                    return "Application Error : Item Not Found";
                                }
                            }
                            else
                            {
                                // This is reached only when the header insert returned a value.
                                // That value is appended to the message after the rollback.
                                await t.RollbackAsync();

                                return "Application Error : Insert Invoice Failed : " + InvoiceError;
                            }




                        }
                        else if(version >= 5880 && version < 6000)
                        {
                            Model.Nornevel.Invoice R1 = new Model.Nornevel.Invoice();
                            R1.Date = DateTime.Now.Date;
                            R1.FiscalYearRef = item.FiscalYearsRef ?? nornevelConfiguration.DefaultFiscalYearsRef;
                            R1.SaleTypeRef = item.SaleTypeRef ?? nornevelConfiguration.DefaultSaleTypeRef;
                            R1.PartyAddressRef = item.PartyAddressRef;
                            R1.CustomerRealName = Party.Name + " " + Party.LastName;
                            R1.CustomerRealName_En = Party.Name + " " + Party.LastName;
                            R1.Addition = item.Addition;
                            R1.CustomerPartyRef = Party.PartyId;
                            R1.Price = (decimal)item.Price;
                            R1.PriceInBaseCurrency = (decimal)item.Price;
                            R1.Discount = item.Discount;
                            R1.AdditionInBaseCurrency = 0;
                            R1.Tax = item.Tax;
                            R1.TaxInBaseCurrency = item.Tax;
                            R1.Duty = item.Duty;
                            R1.NetPriceInBaseCurrency = (decimal)item.NetPrice;
                            R1.NetPrice = item.NetPrice;
                            R1.Number = Number;
                            // The request's CurrencyRef is not consulted here. The configured
                            // default always applies.
                            R1.CurrencyRef = nornevelConfiguration.DefaultCurrencyRef;
                            R1.DeliveryLocationRef = 1;
                            R1.CreationDate = DateTime.Now;
                            R1.Creator = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.BaseOnInventoryDelivery = false;
                            R1.Version = 1;
                            R1.State = 1;
                            R1.SLRef = nornevelConfiguration.SLDLRef ?? 1;
                            R1.Rate = 1;
                            R1.QuotationRef = item.QuotationRef;
                            R1.LastModifier = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.LastModificationDate = DateTime.Now;
                            R1.DiscountInBaseCurrency = item.Discount;
                            R1.AdditionFactorInBaseCurrency_VatEffective = 0;
                            R1.AdditionFactor_VatEffective = 0;
                            R1.AdditionFactorInBaseCurrency_VatIneffective = 0;
                            R1.AdditionFactor_VatIneffective = 0;
                            R1.InvoiceId = InvoiceID;
                            R1.DutyInBaseCurrency = item.Duty;
                            R1.SettlementType = 1;
                            R1.ShouldControlCustomerCredit = true;
                            // Description is still set on R1, but this layout's insert names no
                            // Description column, so the text reaches the database only through
                            // the note row.
                            R1.Description = item.Description?.Replace("\r\n", "<br>")
                                                                .Replace("\n", "<br>");

                            // Parameters come from R1's properties, as in the newest layout, and
                            // any that the SQL does not name play no part.
                            DynamicParameters par = new DynamicParameters(R1);

                            string QueryInvoice = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef],[PartyAddressRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[SettlementType]) VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @PartyAddressRef, @Number, @Date, @CurrencyRef, @SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery, @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @SettlementType)";

                            // The same null-on-success rule applies as for the newest header
                            // insert: a returned value sends control to the failure branch.
                            var InvoiceError = await sql.ExecuteScalarAsync<string>(QueryInvoice, par, t);

                            if (InvoiceError == null)
                            {
                                // Here the note id comes from SettId.GetLastId, given the table
                                // and key column. Unlike the other two layouts, this call is
                                // passed neither sql nor t.
                                int ExtradataID = SettId.GetLastId("FMK.ExtraData", "ExtraDataId");

                                RepositoryExtraData repositoryExtraData = new RepositoryExtraData();

                                // The note is still written on sql inside t, so a later rollback
                                // removes it together with the header.
                                repositoryExtraData.InsertData(new ViewModelExtraData
                                {
                                    ExtraDataID = ExtradataID,
                                    Note = item.Description?.Replace("\r\n", "<br>")
                                                           .Replace("\n", "<br>"),
                                    Version = 1,
                                    EntityRef = InvoiceID,
                                    EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsInvoice"
                                }, sql, t);

                                // As in the newest layout, an empty item list falls through to the
                                // rollback branch and its "Item Not Found" message.
                                if (item.InvoiceItem.Count > 0)
                                {
                                    int InvoiceItemRowId = 1;
                                    foreach (var itemD in item.InvoiceItem)
                                    {
                                        // A row id is reserved on t before the row's checks run,
                                        // as in the newest layout.
                                        int InvoiceItemID = SettId.GetNextIdAndUpdateTrans("SLS.InvoiceItem", sql, t, 1);

                                        try
                                        {
                                            // The same ordered null checks as the newest layout.
                                            // Only the first missing amount is reported, and t is
                                            // left pending for the finally block.
                                            if (itemD.Quantity == null)
                                            {
                                                return "Application Error : Quantity Required";
                                            }
                                            if (itemD.Fee == null)
                                            {
                                                return "Application Error : Fee Required";
                                            }
                                            if (itemD.Price == null)
                                            {
                                                return "Application Error : Price Required";
                                            }
                                            if (itemD.Discount == null)
                                            {
                                                return "Application Error : Discount Required";
                                            }
                                            if (itemD.Addition == null)
                                            {
                                                return "Application Error : Addition Required";
                                            }
                                            if (itemD.Tax == null)
                                            {
                                                return "Application Error : Tax Required";
                                            }
                                            if (itemD.Duty == null)
                                            {
                                                return "Application Error : Duty Required";
                                            }
                                            if (itemD.NetPrice == null)
                                            {
                                                return "Application Error : NetPrice Required";
                                            }
                                            if (!(itemD.Description == null || itemD.Description == "" || itemD.Description == "null" || itemD.Description == "NULL") && itemD.Description.Length > 255)
                                            {
                                                return "Application Error : Max Length Description :" + 255;
                                            }
                                            string Query = "SELECT ItemID,Type FROM [INV].[Item] Where Code = @Code OR ItemID = @ItemID";

                                            // Code or ItemID selects the item, and Type comes with
                                            // it for the stock choice below.
                                            var itemMdoel = sql.QueryFirstOrDefault<ViewModels.Ixvira.ViewItem>(Query, new { Code = itemD.Code, ItemID = itemD.ItemRef }, t);

                                            if (itemMdoel != null)
                                            {
                                                //SLS.InvoiceItem
                                                Model.Nornevel.InvoiceItem invoiceItemModel = new Model.Nornevel.InvoiceItem
                                                {
                                                    InvoiceItemID = InvoiceItemID,
                                                    RowID = InvoiceItemRowId,
                                                    Tax = itemD.Tax,
                                                    Duty = itemD.Duty,
                                                    DutyInBaseCurrency = itemD.Duty,
                                                    NetPrice = itemD.NetPrice,
                                                    AdditionFactorInBaseCurrency_VatEffective = 0,
                                                    AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                    AdditionFactor_VatEffective = 0,
                                                    AdditionFactor_VatIneffective = 0,
                                                    Addition = itemD.Addition,
                                                    AdditionInBaseCurrency = itemD.Addition,
                                                    AggregateAmountDiscountRate = 0,
                                                    AggregateAmountPercentDiscount = 0,
                                                    AggregateAmountPriceDiscount = 0,
                                                    CustomerDiscount = itemD.CustomerDiscount ?? 0,
                                                    CustomerDiscountRate = itemD.CustomerDiscountRate ?? 0,
                                                    Description = itemD.Description?.Replace("\r\n", "<br>")
                                                                                    .Replace("\n", "<br>"),
                                                    Description_En = itemD.Description?.Replace("\r\n", "<br>")
                                                                                        .Replace("\n", "<br>"),
                                                    Discount = itemD.Discount ?? 0,
                                                    DiscountInBaseCurrency = itemD.Discount ?? 0,
                                                    Fee = itemD.Fee ?? 0,
                                                    InvoiceRef = InvoiceID,
                                                    ItemRef = itemMdoel.ItemID,
                                                    NetPriceInBaseCurrency = itemD.NetPrice ?? 0,
                                                    Price = itemD.Price ?? 0,
                                                    PriceInBaseCurrency = itemD.Price ?? 0,
                                                    PriceInfoDiscountRate = 0,
                                                    PriceInfoPercentDiscount = 0,
                                                    PriceInfoPriceDiscount = 0,
                                                    Quantity = itemD.Quantity ?? 0,
                                                    Rate = 1,
                                                    BankFeeForCurrencySaleInBaseCurrency = 0,
                                                    BankFeeForCurrencySale = 0,
                                                    TaxInBaseCurrency = 0
                                                };

                                                DynamicParameters parItems = new DynamicParameters(invoiceItemModel);

                                                // The stock follows the same rule as the newest
                                                // layout: Type 2 gets null, and every other type
                                                // gets the row's stock or the configured default.
                                                if (itemMdoel.Type == 2)
                                                {
                                                    parItems.Add("StockRef", null);
                                                }
                                                else
                                                {
                                                    parItems.Add("StockRef", itemD.StockRef ?? nornevelConfiguration.DefaultStockRef);
                                                }

                                                // Without the bank-fee columns, the zero
                                                // BankFeeForCurrencySale values set on the model are
                                                // not stored by this insert.
                                                string QueryInvoiceItem = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En] ) VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef, @TracingRef, @StockRef, @Quantity, @Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, @CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate,@Description,@Description_En )";

                                                int? InvoiceItemError = sql.ExecuteScalar<int?>(QueryInvoiceItem, parItems, t);
                                            }
                                            else
                                            {

                                                // Rolls back the header, the note and the rows from
                                                // earlier iterations before returning the message.
                                                await t.RollbackAsync();
                                                return "Application Error : Item Not Found";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Rolls back and rethrows. The enclosing catch sees
                                            // t.Connection as null and does not roll back a second
                                            // time.
                                            await t.RollbackAsync();
                                            if (ex.InnerException != null)
                                            {
                                                throw new Exception("Application Error : " + ex.InnerException.Message);
                                            }
                                            else
                                            {
                                                throw new Exception("Application Error : " + ex.Message);
                                            }
                                        }

                                        InvoiceItemRowId++;
                                    }

                                    // Commits all rows at once. Unlike the newest layout, the
                                    // connection is left open here and is closed by the finally
                                    // block.
                                    await t.CommitAsync();

                                    return InvoiceID + "&" + Number;
                                }
                                else
                                {
                                    // The no-items case only rolls back t. No rollback service is
                                    // called in this layout.
                                    await t.RollbackAsync();

                                    return "Application Error : Item Not Found";
                                }
                            }
                            else
                            {
                                // The returned header value is appended to the message after the
                                // rollback.
                                await t.RollbackAsync();

                                return "Application Error : Insert Invoice Failed : " + InvoiceError;
                            }

                        }
                        else
                        {

                            // Oldest layout, used when the version maps to 0, that is, anything
                            // below 5.8.8.0. Its header sets neither SettlementType nor
                            // Description, and ShouldControlCustomerCredit is named in the insert
                            // but not assigned here, so it goes in with whatever value R1 carries
                            // when it is unassigned.
                            Model.Nornevel.Invoice R1 = new Model.Nornevel.Invoice();
                            R1.Date = DateTime.Now.Date;
                            R1.FiscalYearRef = item.FiscalYearsRef ?? nornevelConfiguration.DefaultFiscalYearsRef;
                            R1.SaleTypeRef = item.SaleTypeRef ?? nornevelConfiguration.DefaultSaleTypeRef;
                            R1.PartyAddressRef = item.PartyAddressRef;
                            R1.CustomerRealName = Party.Name + " " + Party.LastName;
                            R1.CustomerRealName_En = Party.Name + " " + Party.LastName;
                            R1.Addition = item.Addition;
                            R1.CustomerPartyRef = Party.PartyId;
                            R1.Price = (decimal)item.Price;
                            R1.PriceInBaseCurrency = (decimal)item.Price;
                            R1.Discount = item.Discount;
                            R1.AdditionInBaseCurrency = 0;
                            R1.Tax = item.Tax;
                            R1.TaxInBaseCurrency = item.Tax;
                            R1.Duty = item.Duty;
                            R1.NetPriceInBaseCurrency = (decimal)item.NetPrice;
                            R1.NetPrice = item.NetPrice;
                            R1.Number = Number;
                            // As in the middle layout, the currency is always the configured
                            // default.
                            R1.CurrencyRef = nornevelConfiguration.DefaultCurrencyRef;
                            R1.DeliveryLocationRef = 1;
                            R1.CreationDate = DateTime.Now;
                            R1.Creator = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.BaseOnInventoryDelivery = false;
                            R1.Version = 1;
                            R1.State = 1;
                            R1.SLRef = nornevelConfiguration.SLDLRef ?? 1;
                            R1.Rate = 1;
                            R1.QuotationRef = item.QuotationRef;
                            R1.LastModifier = item.Creator ?? nornevelConfiguration.DefaultUserRef;
                            R1.LastModificationDate = DateTime.Now;
                            R1.DiscountInBaseCurrency = item.Discount;
                            R1.AdditionFactorInBaseCurrency_VatEffective = 0;
                            R1.AdditionFactor_VatEffective = 0;
                            R1.AdditionFactorInBaseCurrency_VatIneffective = 0;
                            R1.AdditionFactor_VatIneffective = 0;
                            R1.InvoiceId = InvoiceID;
                            R1.DutyInBaseCurrency = item.Duty;

                            // Dapper maps R1's properties to the parameter names used in the
                            // insert below.
                            DynamicParameters par = new DynamicParameters(R1);

                            string QueryInvoice = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef],[PartyAddressRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[ShouldControlCustomerCredit]) VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @PartyAddressRef, @Number, @Date, @CurrencyRef, @SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @ShouldControlCustomerCredit)";

                            // A null result means the insert ran without returning a value.
                            var InvoiceError = await sql.ExecuteScalarAsync<string>(QueryInvoice, par, t);

                            if (InvoiceError == null)
                            {
                                // The note id is reserved on sql inside t, as in the newest
                                // layout.
                                int ExtradataID = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", sql, t, 1);

                                RepositoryExtraData repositoryExtraData = new RepositoryExtraData();

                                repositoryExtraData.InsertData(new ViewModelExtraData
                                {
                                    ExtraDataID = ExtradataID,
                                    Note = item.Description?.Replace("\r\n", "<br>")
                                                           .Replace("\n", "<br>"),
                                    Version = 1,
                                    EntityRef = InvoiceID,
                                    EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsInvoice"
                                }, sql, t);

                                // An empty list again ends in a rollback with the "Item Not Found"
                                // message.
                                if (item.InvoiceItem.Count > 0)
                                {
                                    int InvoiceItemRowId = 1;
                                    foreach (var itemD in item.InvoiceItem)
                                    {
                                        // The row id is reserved before validation, as in the
                                        // other layouts.
                                        int InvoiceItemID = SettId.GetNextIdAndUpdateTrans("SLS.InvoiceItem", sql, t, 1);

                                        try
                                        {
                                            // Same per-row checks and order as the other layouts.
                                            // These returns leave t pending, and the finally
                                            // block's close ends it.
                                            if (itemD.Quantity == null)
                                            {
                                                return "Application Error : Quantity Required";
                                            }
                                            if (itemD.Fee == null)
                                            {
                                                return "Application Error : Fee Required";
                                            }
                                            if (itemD.Price == null)
                                            {
                                                return "Application Error : Price Required";
                                            }
                                            if (itemD.Discount == null)
                                            {
                                                return "Application Error : Discount Required";
                                            }
                                            if (itemD.Addition == null)
                                            {
                                                return "Application Error : Addition Required";
                                            }
                                            if (itemD.Tax == null)
                                            {
                                                return "Application Error : Tax Required";
                                            }
                                            if (itemD.Duty == null)
                                            {
                                                return "Application Error : Duty Required";
                                            }
                                            if (itemD.NetPrice == null)
                                            {
                                                return "Application Error : NetPrice Required";
                                            }
                                            if (!(itemD.Description == null || itemD.Description == "" || itemD.Description == "null" || itemD.Description == "NULL") && itemD.Description.Length > 255)
                                            {
                                                return "Application Error : Max Length Description :" + 255;
                                            }

                                            // This layout reads only ItemID, so there is no Type
                                            // and no stock choice. StockRef is passed exactly as
                                            // the request gives it, null included, with no
                                            // DefaultStockRef fallback.
                                            string Query = "SELECT ItemID AS ID FROM [INV].[Item] Where Code = @Code OR ItemID = @ItemID";

                                            // QueryFirstOrDefault<int?> yields null when no item
                                            // matches, which selects the rollback branch below.
                                            var itemMdoel = sql.QueryFirstOrDefault<int?>(Query, new { Code = itemD.Code, ItemID = itemD.ItemRef }, t);

                                            // The row model matches the newer layouts, except that
                                            // ItemRef takes the found id directly and StockRef is
                                            // copied from the request.
                                            if (itemMdoel != null)
                                            {
                                                //SLS.InvoiceItem
                                                Model.Nornevel.InvoiceItem invoiceItemModel = new Model.Nornevel.InvoiceItem
                                                {
                                                    InvoiceItemID = InvoiceItemID,
                                                    RowID = InvoiceItemRowId,
                                                    Tax = itemD.Tax,
                                                    Duty = itemD.Duty,
                                                    DutyInBaseCurrency = itemD.Duty,
                                                    NetPrice = itemD.NetPrice,
                                                    AdditionFactorInBaseCurrency_VatEffective = 0,
                                                    AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                    AdditionFactor_VatEffective = 0,
                                                    AdditionFactor_VatIneffective = 0,
                                                    Addition = itemD.Addition,
                                                    AdditionInBaseCurrency = itemD.Addition,
                                                    AggregateAmountDiscountRate = 0,
                                                    AggregateAmountPercentDiscount = 0,
                                                    AggregateAmountPriceDiscount = 0,
                                                    CustomerDiscount = itemD.CustomerDiscount ?? 0,
                                                    CustomerDiscountRate = itemD.CustomerDiscountRate ?? 0,
                                                    Description = itemD.Description?.Replace("\r\n", "<br>")
                                                                                    .Replace("\n", "<br>"),
                                                    Description_En = itemD.Description?.Replace("\r\n", "<br>")
                                                                                        .Replace("\n", "<br>"),
                                                    Discount = itemD.Discount ?? 0,
                                                    DiscountInBaseCurrency = itemD.Discount ?? 0,
                                                    Fee = itemD.Fee ?? 0,
                                                    InvoiceRef = InvoiceID,
                                                    ItemRef = itemMdoel ?? 1,
                                                    NetPriceInBaseCurrency = itemD.NetPrice ?? 0,
                                                    Price = itemD.Price ?? 0,
                                                    PriceInBaseCurrency = itemD.Price ?? 0,
                                                    PriceInfoDiscountRate = 0,
                                                    PriceInfoPercentDiscount = 0,
                                                    PriceInfoPriceDiscount = 0,
                                                    Quantity = itemD.Quantity ?? 0,
                                                    Rate = 1,
                                                    StockRef = itemD.StockRef,
                                                    BankFeeForCurrencySaleInBaseCurrency = 0,
                                                    BankFeeForCurrencySale = 0,
                                                    TaxInBaseCurrency = 0
                                                };

                                                // Here StockRef is bound from the model's own
                                                // property, not added as an explicit parameter.
                                                DynamicParameters parItems = new DynamicParameters(invoiceItemModel);

                                                // Like the middle layout, this insert leaves out the
                                                // bank-fee columns.
                                                string QueryInvoiceItem = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En]) VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef, @TracingRef, @StockRef, @Quantity, @Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, @CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate,@Description,@Description_En )";

                                                int? InvoiceItemError = sql.ExecuteScalar<int?>(QueryInvoiceItem, parItems, t);
                                            }
                                            else
                                            {

                                                // An unknown item undoes the header, the note and
                                                // earlier rows, then the method returns the message.
                                                await t.RollbackAsync();
                                                return "Application Error : Item Not Found";
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            // Rolls back and rethrows with the prefix, and the
                                            // enclosing catch skips its own rollback.
                                            await t.RollbackAsync();
                                            if (ex.InnerException != null)
                                            {
                                                throw new Exception("Application Error : " + ex.InnerException.Message);
                                            }
                                            else
                                            {
                                                throw new Exception("Application Error : " + ex.Message);
                                            }
                                        }

                                        InvoiceItemRowId++;
                                    }

                                    // Commits once every row has been inserted. The connection is
                                    // closed by the finally block.
                                    await t.CommitAsync();

                                    return InvoiceID + "&" + Number;
                                }
                                else
                                {
                                    // The no-items case rolls back and reports "Item Not Found".
                                    await t.RollbackAsync();

                                    return "Application Error : Item Not Found";
                                }
                            }
                            else
                            {
                                // The header's returned value is appended after the rollback.
                                await t.RollbackAsync();

                                return "Application Error : Insert Invoice Failed : " + InvoiceError;
                            }


                        }

                    }
                    else
                    {
                        // A party matching neither the code nor the id rolls back t and returns
                        // both values side by side. A null part prints as empty, so code "C7" with
                        // no ref gives "Application Error : Party Not Found : C7 ".
                        await t.RollbackAsync();

                        return "Application Error : Party Not Found : " + item.CustomerPartyCode + " " + item.CustomerPartyRef;
                    }
                   
                }
                catch (Exception ex)
                {
                    // t.Connection becomes null once t has been committed or rolled back. This
                    // test therefore stops an exception that the item loop's catch has already
                    // rolled back from triggering a second rollback.
                    if (t.Connection != null)
                        await t.RollbackAsync();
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
            catch (Exception ex)
            {
                // Reached by failures while opening the connection, beginning the transaction or
                // reserving the id and number, and by exceptions rethrown from the inner catch. t
                // is declared inside the try and cannot be rolled back here, so only the
                // connection is closed. The message is prefixed once more, using the inner
                // exception's message when there is one.
                await sql.CloseAsync();

                if (ex.InnerException != null)
                {
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
            finally
            {
                // Runs on every exit, including the early validation returns. For those returns,
                // which leave t pending, this close is what ends the transaction, because closing
                // a SqlConnection rolls back its pending transaction.
                await sql.CloseAsync();
            }
        }
       
    }
}
