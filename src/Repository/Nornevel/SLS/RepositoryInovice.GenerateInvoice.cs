/*
 * Creates a sales invoice from a ViewModelMainInvoice by inserting one header row into SLS.Invoice
 * and then one SLS.InvoiceItem row for each request line whose item exists in INV.Item. Control
 * runs in a fixed order: take an invoice id from SettId, take or generate an invoice number, load
 * the customer from GNR.Party, read the newest FMK.Version row, then choose one of two
 * near-identical insert paths. Both paths share one SqlConnection, the transaction trn and the
 * defaults from NornevelConfiguration. Every outcome is reported through the returned
 * ApplicationMessages, with Code, IsOk, ErrorMessage and Object set differently for each case.
 */
using Dapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using static LorviVan.Controllers.GetVersionController;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Data.SqlClient;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Returns an ApplicationMessages whose Code is "200" when the header insert returns no
        /// value, "400" when no id, number or header insert is available, "405" when the customer
        /// party is missing, and "404" when an exception escapes. On success Object holds
        /// "invoiceId&amp;number".
        /// </summary>
        public ApplicationMessages GenerateInvoice(ViewModelMainInvoice item)
        {
            // Every branch fills this same instance, and each path reaches a return statement with
            // it. The success branch returns from inside the version branch, and every other case
            // falls through to the final return.
            ApplicationMessages am = new ApplicationMessages();
            // This outer catch turns any exception raised before the inner try into a "404"
            // result, with the exception text placed in Object. That covers creating the
            // connection and transaction, reading the configuration and fetching the id or number.
            try
            {
                // One connection is used for every query in this method, except the DELETE issued
                // through DapperEntities.
                SqlConnection sql = new SqlConnection(clsPubVar.ConnectionString);
                // The queries that need to share this transaction take trn as their third
                // argument. The party lookup and the header insert on the older-version path are
                // not given it.
                SqlTransaction trn = sql.BeginTransaction();
                // Supplies fallbacks wherever the request leaves a value null: fiscal year, sale
                // type, currency, user, stock and SLDLRef.
                var config = NornevelConfiguration.GetNornevelConfiguration();
                // This id is used both as InvoiceId on the header and as InvoiceRef on every item
                // row. It is passed back to SettId.Set only after the header insert returns no
                // value.
                int invoiceid = SettId.GetLastId("SLS.Invoice", "InvoiceId");
                // Any id of zero or below skips all inserts and returns "400" with that id in
                // Object.
                if (invoiceid > 0)
                {
                    // Used only when GetNumberTrans yields zero.
                    Random rnd = new Random();
                    // The fiscal year and sale type use the request values when present, or else
                    // the configuration defaults. The same two values are later written to the
                    // header, so the number is drawn for the same fiscal year and sale type as the
                    // row it goes into.
                    int number = SettId.GetNumberTrans("[SLS].[Invoice]", item.FiscalYearsRef ?? config.DefaultFiscalYearsRef, null, item.SaleTypeRef ?? config.DefaultSaleTypeRef, "SG.Sales.InvoiceManagement.Common.InvoiceRow", sql, trn);
                    // A zero from GetNumberTrans is replaced with a random number, so only a
                    // negative result reaches the "NO NUMBER New" branch below.
                    if (number == 0)
                    {
                        // Next has an exclusive upper bound, so the fallback falls in
                        // 100000..999998, which is always six digits. The value is not checked
                        // against numbers already stored.
                        number = rnd.Next(100000, 999999);
                    }
                    // Always true after a zero was replaced. It fails only when GetNumberTrans
                    // returns a negative value.
                    if (number > 0)
                    {
                        // Exceptions from the party lookup through the end of either insert path
                        // land in this catch and produce "404". Exceptions thrown by individual
                        // item rows are caught inside the loop instead.
                        try
                        {
                            // Loads the customer so the name can be copied onto the header. This
                            // query runs on sql without trn.
                            var iteem = sql.QueryFirstOrDefault<ViewModelsParty>("SELECT * From GNR.Party Where PartyId = @PartyId", new { PartyId = item.CustomerPartyRef });
                            // A missing party stops the invoice before anything is inserted and
                            // returns "405".
                            if (iteem != null)
                            {
                                // With ORDER BY CreationDate DESC, the first row that
                                // QueryFirstOrDefault takes is the most recently created version.
                                string query2 = "SELECT TOP (100) PERCENT Major, Minor, Build, Revision FROM FMK.Version ORDER BY CreationDate DESC";
                                var ver = sql.QueryFirstOrDefault<ViewModelVerson>(query2, null, trn);
                                // The four parts are joined as digit strings with no separator.
                                // For example, Major 5, Minor 9, Build 0 and Revision 1 give
                                // "5901", which parses as 5901 and takes the first branch. Major
                                // 5, Minor 7, Build 0 and Revision 0 give "5700" and take the
                                // second.
                                string fullversion = ver.Major.ToString() + "" + ver.Minor.ToString() + "" + ver.Build.ToString() + "" + ver.Revision.ToString();
                                // Only the first path writes SettlementType and
                                // TaxPayerBillIssueDateTime and converts description line breaks
                                // to <br>. The second path omits both columns and stores
                                // descriptions unchanged.
                                if (int.Parse(fullversion) >= 5880)
                                {

                                    // Header values come from the request, with fallbacks to
                                    // config. Each *InBaseCurrency field copies its plain
                                    // counterpart, consistent with Rate = 1, except
                                    // AdditionInBaseCurrency, which is fixed at 0. Number prefers
                                    // the caller's item.Number over the generated number. Both
                                    // customer name fields are Name plus a space plus LastName, so
                                    // "A" and "B" give "A B".
                                    Model.Nornevel.Invoice nornevelinvoice = new()
                                    {
                                        Date = item.Date ?? DateTime.Now.Date,
                                        FiscalYearRef = item.FiscalYearsRef ?? config.DefaultFiscalYearsRef,
                                        SaleTypeRef = item.SaleTypeRef ?? config.DefaultSaleTypeRef,
                                        PartyAddressRef = item.PartyAddressRef,
                                        CustomerRealName = iteem.Name + " " + iteem.LastName,
                                        CustomerRealName_En = iteem.Name + " " + iteem.LastName,
                                        Addition = item.Addition,
                                        CustomerPartyRef = item.CustomerPartyRef,
                                        Price = item.Price,
                                        PriceInBaseCurrency = item.Price,
                                        Discount = item.Discount,
                                        AdditionInBaseCurrency = 0,
                                        Tax = item.Tax,
                                        TaxInBaseCurrency = item.Tax,
                                        Duty = item.Duty,
                                        NetPriceInBaseCurrency = item.NetPrice,
                                        NetPrice = item.NetPrice,
                                        Number = item.Number ?? number,
                                        CurrencyRef = config.DefaultCurrencyRef,
                                        DeliveryLocationRef = 1,
                                        CreationDate = DateTime.Now,
                                        Creator = item.Creator ?? config.DefaultUserRef,
                                        BaseOnInventoryDelivery = false,
                                        Version = 1,
                                        State = 1,
                                        SLRef = config.SLDLRef ?? 1,
                                        Rate = 1,
                                        QuotationRef = item.QuotationRef,
                                        LastModifier = item.Creator ?? config.DefaultUserRef,
                                        LastModificationDate = DateTime.Now,
                                        DiscountInBaseCurrency = item.Discount,
                                        AdditionFactorInBaseCurrency_VatEffective = 0,
                                        AdditionFactor_VatEffective = 0,
                                        AdditionFactorInBaseCurrency_VatIneffective = 0,
                                        AdditionFactor_VatIneffective = 0,
                                        InvoiceId = invoiceid,
                                        DutyInBaseCurrency = item.Duty,
                                        SettlementType = 1,
                                        TaxPayerBillIssueDateTime = DateTime.Now.Date
                                    };
                                    // Dapper turns the public properties of the model into
                                    // parameters. NetPrice is set, but no @NetPrice appears in the
                                    // SQL. VoucherRef and ShouldControlCustomerCredit are
                                    // referenced by the SQL but not set above, so they go in with
                                    // whatever values the Invoice type holds by default.
                                    DynamicParameters sqlpr = new(nornevelinvoice);
                                    // This column list has 40 columns, including SettlementType
                                    // and TaxPayerBillIssueDateTime. Each value is passed as a
                                    // parameter named after its column.
                                    string queryinvoice = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective],[SettlementType],[TaxPayerBillIssueDateTime],[PartyAddressRef]) " +
                                                                        "VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @Number, @Date, @CurrencyRef,@SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency,@Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate,@LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery, @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective,@SettlementType,@TaxPayerBillIssueDateTime,@PartyAddressRef)";
                                    // An INSERT without an OUTPUT clause returns no result set, so
                                    // ExecuteScalar yields null. That null is the success signal
                                    // tested below, and any returned value is treated as a
                                    // failure.
                                    object lastinvresult = sql.ExecuteScalar<object>(queryinvoice, sqlpr, trn);
                                    // The id is handed back to SettId.Set and the items are
                                    // written only when the header insert returned nothing.
                                    if (lastinvresult == null)
                                    {
                                        SettId.Set("SLS.Invoice", "InvoiceId", invoiceid);
                                        // A request with no items still produces a successful
                                        // header-only invoice.
                                        if (item.InvoiceItem.Count > 0)
                                        {
                                            // RowID is 1-based and increases once per request
                                            // line, including lines that are skipped or throw. For
                                            // example, if the second of three items is not found,
                                            // the stored rows get RowID 1 and 3.
                                            int i = 1;
                                            foreach (var it in item.InvoiceItem)
                                            {
                                                // A new item id is fetched for each line. It is
                                                // passed to SettId.Set only when that line's insert
                                                // returns no value.
                                                int invoiceitemid = SettId.GetLastId("SLS.InvoiceItem", "InvoiceItemId");
                                                // This per-line try stores an exception's message in
                                                // am and lets the loop move on to the next line.
                                                try
                                                {
                                                    // The item is read inside trn, and its Type decides
                                                    // whether a stock reference is stored.
                                                    var pk = sql.QueryFirstOrDefault<Item>("SELECT * FROM [INV].[Item] Where ItemID = @ItemID", new { ItemID = it.ItemRef }, trn);
                                                    // Lines whose ItemRef matches no INV.Item row are
                                                    // skipped silently, and the loop moves on with only
                                                    // RowID advanced.
                                                    if (pk != null)
                                                    {
                                                        var ps = new DynamicParameters();
                                                        ps.Add("@InvoiceItemID", invoiceitemid);
                                                        ps.Add("@InvoiceRef", invoiceid);
                                                        ps.Add("@RowID", i);
                                                        ps.Add("@ItemRef", it.ItemRef);
                                                        // Service items are stored with a NULL StockRef.
                                                        // Every other type uses the line's StockRef, or
                                                        // config.DefaultStockRef when that is null.
                                                        if (pk.Type == (int)ItemType.Service)
                                                        {
                                                            ps.Add("StockRef", null);
                                                        }
                                                        else
                                                        {
                                                            ps.Add("StockRef", it.StockRef ?? config.DefaultStockRef);
                                                        }
                                                        // Quantity, Fee, Price, Discount, Addition, Tax,
                                                        // Duty and NetPrice are taken from the line as
                                                        // given. Nothing here recomputes them from one
                                                        // another.
                                                        ps.Add("@Quantity", it.Quantity);
                                                        ps.Add("@Fee", it.Fee);
                                                        ps.Add("@Price", it.Price);
                                                        ps.Add("@PriceInBaseCurrency", it.Price);
                                                        ps.Add("@Discount", it.Discount);
                                                        ps.Add("@DiscountInBaseCurrency", it.Discount);
                                                        // The price-info discount fields, the
                                                        // aggregate-amount fields and the VAT addition
                                                        // factors are always written as the string "0", and
                                                        // Rate as "1". The database converts these strings
                                                        // to the column types.
                                                        ps.Add("@PriceInfoDiscountRate", "0");
                                                        ps.Add("@PriceInfoPriceDiscount", "0");
                                                        ps.Add("@PriceInfoPercentDiscount", "0");
                                                        ps.Add("@CustomerDiscount", it.CustomerDiscount);
                                                        ps.Add("@CustomerDiscountRate", it.CustomerDiscountRate);
                                                        ps.Add("@AggregateAmountDiscountRate", "0");
                                                        ps.Add("@AggregateAmountPriceDiscount", "0");
                                                        ps.Add("@AggregateAmountPercentDiscount", "0");
                                                        ps.Add("@Addition", it.Addition);
                                                        ps.Add("@AdditionInBaseCurrency", it.Addition);
                                                        ps.Add("@Tax", it.Tax);
                                                        ps.Add("@TaxInBaseCurrency", it.Tax);
                                                        ps.Add("@Duty", it.Duty);
                                                        ps.Add("@DutyInBaseCurrency", it.Duty);
                                                        ps.Add("@AdditionFactor_VatEffective", "0");
                                                        ps.Add("@AdditionFactorInBaseCurrency_VatEffective", "0");
                                                        ps.Add("@AdditionFactor_VatIneffective", "0");
                                                        ps.Add("@AdditionFactorInBaseCurrency_VatIneffective", "0");
                                                        ps.Add("@NetPriceInBaseCurrency", it.NetPrice);
                                                        ps.Add("@Rate", "1");
                                                        // "\r\n" is replaced before "\n" so that a Windows
                                                        // line ending becomes one <br> instead of leaving a
                                                        // stray "\r". For example, "a\r\nb\nc" becomes
                                                        // "a<br>b<br>c". A null description stays null.
                                                        ps.Add("@Description", it.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"));
                                                        ps.Add("@Description_En", it.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"));
                                                        // The 33 columns are listed in the same order as the
                                                        // parameters in the VALUES clause.
                                                        string s = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef],[StockRef] ,[Quantity] " +
                                                                                " ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] " +
                                                                                " ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] " +
                                                                                " ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] " +
                                                                                " ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] " +
                                                                                " ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En]) " +
                                                                                "VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef,@StockRef, @Quantity, " +
                                                                                "@Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, " +
                                                                                "@CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, " +
                                                                                "@AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate " +
                                                                                ",@Description , @Description_En)";
                                                        // Uses the same rule as the header: no returned
                                                        // value means the row was accepted.
                                                        object lastinvitemresult = sql.ExecuteScalar<object>(s, ps, trn);
                                                        // On success the item id goes back to SettId.Set.
                                                        // Otherwise the row with that id is deleted.
                                                        if (lastinvitemresult == null)
                                                        {
                                                            SettId.Set("SLS.InvoiceItem", "InvoiceItemId", invoiceitemid);
                                                        }
                                                        else
                                                        {
                                                            // The id is converted to text and placed between
                                                            // quotes in the SQL string rather than passed as a
                                                            // parameter.
                                                            string sqlremove = "DELETE FROM [SLS].[InvoiceItem] WHERE [InvoiceItemID] = '" + (invoiceitemid).ToString() + "'";
                                                            // This DELETE runs through DapperEntities on the
                                                            // connection string, not on sql and trn.
                                                            DapperEntities.ExecuteWitoutReturn(sqlremove, clsPubVar.ConnectionString, null);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // The line's error is recorded in am, keeping Code
                                                    // "200" with IsOk false, and processing continues
                                                    // with the next line.
                                                    am.ErrorMessage = ex.Message;
                                                    am.Code = "200";
                                                    am.IsOk = false;
                                                    am.Object = "Application Error : Insert Failed";
                                                }
                                                // Runs whether the line was inserted, skipped or
                                                // threw, so RowID always matches the line's position
                                                // in the request.
                                                i++;
                                            }
                                        }
                                        // These assignments run once the loop ends, whatever
                                        // happened to individual lines.
                                        am.IsOk = true;
                                        am.Code = "200";
                                        am.ErrorMessage = "Success";
                                        // The pair uses the same number that was written to the
                                        // header. For example, id 1200 with item.Number null and
                                        // generated number 45 gives "1200&45".
                                        am.Object = (invoiceid).ToString() + "&" + (item.Number ?? number).ToString();
                                    }
                                    else
                                    {
                                        // Reached when the header INSERT returned a value. No
                                        // items are written and SettId.Set is not called.
                                        am.Code = "400";
                                        am.ErrorMessage = "Error : Insert Invoice Failed : " + invoiceid.ToString();
                                        am.IsOk = false;
                                        // The null-conditional covers the type system only,
                                        // because this branch runs only when lastinvresult is
                                        // non-null.
                                        am.Object = "Error :" + lastinvresult?.ToString();
                                    }
                                    // Returns from the newer-version path here, so the final
                                    // return of the method is never reached on this path.
                                    return am;
                                }
                                else
                                {
                                        // The fields are the same as in the first path, except
                                        // that SettlementType and TaxPayerBillIssueDateTime are
                                        // left unset here.
                                        Model.Nornevel.Invoice nornevelinvoice = new()
                                    {
                                        Date = item.Date ?? DateTime.Now.Date,
                                        FiscalYearRef = item.FiscalYearsRef ?? config.DefaultFiscalYearsRef,
                                        SaleTypeRef = item.SaleTypeRef ?? config.DefaultSaleTypeRef,
                                        PartyAddressRef = item.PartyAddressRef,
                                        CustomerRealName = iteem.Name + " " + iteem.LastName,
                                        CustomerRealName_En = iteem.Name + " " + iteem.LastName,
                                        Addition = item.Addition,
                                        CustomerPartyRef = item.CustomerPartyRef,
                                        Price = item.Price,
                                        PriceInBaseCurrency = item.Price,
                                        Discount = item.Discount,
                                        AdditionInBaseCurrency = 0,
                                        Tax = item.Tax,
                                        TaxInBaseCurrency = item.Tax,
                                        Duty = item.Duty,
                                        NetPriceInBaseCurrency = item.NetPrice,
                                        NetPrice = item.NetPrice,
                                        Number = item.Number ?? number,
                                        CurrencyRef = config.DefaultCurrencyRef,
                                        DeliveryLocationRef = 1,
                                        CreationDate = DateTime.Now,
                                        Creator = item.Creator ?? config.DefaultUserRef,
                                        BaseOnInventoryDelivery = false,
                                        Version = 1,
                                        State = 1,
                                        SLRef = config.SLDLRef ?? 1,
                                        Rate = 1,
                                        QuotationRef = item.QuotationRef,
                                        LastModifier = item.Creator ?? config.DefaultUserRef,
                                        LastModificationDate = DateTime.Now,
                                        DiscountInBaseCurrency = item.Discount,
                                        AdditionFactorInBaseCurrency_VatEffective = 0,
                                        AdditionFactor_VatEffective = 0,
                                        AdditionFactorInBaseCurrency_VatIneffective = 0,
                                        AdditionFactor_VatIneffective = 0,
                                        InvoiceId = invoiceid,
                                        DutyInBaseCurrency = item.Duty
                                    };
                                    // As in the first path, Dapper builds the parameters from the
                                    // model's properties. This SQL simply does not reference the
                                    // two columns that the first path adds.
                                    DynamicParameters sqlpr = new(nornevelinvoice);
                                    // This list has 38 columns, which is the first path's list
                                    // without SettlementType and TaxPayerBillIssueDateTime.
                                    string queryinvoice = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective],[PartyAddressRef]) " +
                                                                        "VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @Number, @Date, @CurrencyRef,@SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency,@Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate,@LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery, @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective,@PartyAddressRef)";
                                    // This insert is not given trn, unlike the header insert in
                                    // the first path and the item inserts that follow here.
                                    object lastinvresult = sql.ExecuteScalar<object>(queryinvoice, sqlpr);
                                    // As before, a null scalar means the header was accepted and
                                    // the items may follow.
                                    if (lastinvresult == null)
                                    {
                                        SettId.Set("SLS.Invoice", "InvoiceId", invoiceid);
                                        // The item loop mirrors the first path's loop, including
                                        // 1-based RowIDs that advance on skipped lines. The
                                        // differences are that descriptions are stored raw and a
                                        // failed line is not deleted.
                                        if (item.InvoiceItem.Count > 0)
                                        {
                                            int i = 1;
                                            foreach (var it in item.InvoiceItem)
                                            {
                                                // A fresh item id is taken for each line, as in the
                                                // first path.
                                                int invoiceitemid = SettId.GetLastId("SLS.InvoiceItem", "InvoiceItemId");
                                                try
                                                {
                                                    // The item lookup here runs inside trn, even though
                                                    // the header insert above did not.
                                                    var pk = sql.QueryFirstOrDefault<Item>("SELECT * FROM [INV].[Item] Where ItemID = @ItemID", new { ItemID = it.ItemRef }, trn);
                                                    if (pk != null)
                                                    {
                                                        var ps = new DynamicParameters();
                                                        ps.Add("@InvoiceItemID", invoiceitemid);
                                                        ps.Add("@InvoiceRef", invoiceid);
                                                        ps.Add("@RowID", i);
                                                        ps.Add("@ItemRef", it.ItemRef);
                                                        // Service items again get NULL stock, and other item
                                                        // types fall back to config.DefaultStockRef.
                                                        if (pk.Type == (int)ItemType.Service)
                                                        {
                                                            ps.Add("StockRef", null);
                                                        }
                                                        else
                                                        {
                                                            ps.Add("StockRef", it.StockRef ?? config.DefaultStockRef);
                                                        }
                                                        ps.Add("@Quantity", it.Quantity);
                                                        ps.Add("@Fee", it.Fee);
                                                        ps.Add("@Price", it.Price);
                                                        ps.Add("@PriceInBaseCurrency", it.Price);
                                                        ps.Add("@Discount", it.Discount);
                                                        ps.Add("@DiscountInBaseCurrency", it.Discount);
                                                        ps.Add("@PriceInfoDiscountRate", "0");
                                                        ps.Add("@PriceInfoPriceDiscount", "0");
                                                        ps.Add("@PriceInfoPercentDiscount", "0");
                                                        ps.Add("@CustomerDiscount", it.CustomerDiscount);
                                                        ps.Add("@CustomerDiscountRate", it.CustomerDiscountRate);
                                                        ps.Add("@AggregateAmountDiscountRate", "0");
                                                        ps.Add("@AggregateAmountPriceDiscount", "0");
                                                        ps.Add("@AggregateAmountPercentDiscount", "0");
                                                        ps.Add("@Addition", it.Addition);
                                                        ps.Add("@AdditionInBaseCurrency", it.Addition);
                                                        ps.Add("@Tax", it.Tax);
                                                        ps.Add("@TaxInBaseCurrency", it.Tax);
                                                        ps.Add("@Duty", it.Duty);
                                                        ps.Add("@DutyInBaseCurrency", it.Duty);
                                                        ps.Add("@AdditionFactor_VatEffective", "0");
                                                        ps.Add("@AdditionFactorInBaseCurrency_VatEffective", "0");
                                                        ps.Add("@AdditionFactor_VatIneffective", "0");
                                                        ps.Add("@AdditionFactorInBaseCurrency_VatIneffective", "0");
                                                        ps.Add("@NetPriceInBaseCurrency", it.NetPrice);
                                                        ps.Add("@Rate", "1");
                                                        // Descriptions are passed through unchanged, so line
                                                        // breaks stay as "\r\n" or "\n" rather than becoming
                                                        // <br>.
                                                        ps.Add("@Description", it.Description);
                                                        ps.Add("@Description_En", it.Description);
                                                        string s = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef],[StockRef] ,[Quantity] " +
                                                                                " ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] " +
                                                                                " ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] " +
                                                                                " ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] " +
                                                                                " ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] " +
                                                                                " ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En]) " +
                                                                                "VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef,@StockRef, @Quantity, " +
                                                                                "@Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, " +
                                                                                "@CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, " +
                                                                                "@AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate " +
                                                                                ",@Description , @Description_En)";
                                                        // This item insert runs inside trn.
                                                        object lastinvitemresult = sql.ExecuteScalar<object>(s, ps, trn);
                                                        // A non-null result here leads to no delete or other
                                                        // action. The item id is simply not passed back to
                                                        // SettId.
                                                        if (lastinvitemresult == null)
                                                        {
                                                            SettId.Set("SLS.InvoiceItem", "InvoiceItemId", invoiceitemid);
                                                        }
                                                    }
                                                }
                                                catch (Exception ex)
                                                {
                                                    // As in the first path, the error is recorded and
                                                    // the loop continues with the next line.
                                                    am.ErrorMessage = ex.Message;
                                                    am.Code = "200";
                                                    am.IsOk = false;
                                                    am.Object = "Application Error : Insert Failed";
                                                }
                                                i++;
                                            }
                                        }
                                        // The success result is set after the loop, just as in the
                                        // first path.
                                        am.IsOk = true;
                                        am.Code = "200";
                                        am.ErrorMessage = "Success";
                                        // Object has the same "invoiceId&number" format as in the
                                        // first path, such as "1200&45".
                                        am.Object = (invoiceid).ToString() + "&" + (item.Number ?? number).ToString();
                                    }
                                    else
                                    {
                                        // The header insert returned a value, so no items were
                                        // attempted.
                                        am.Code = "400";
                                        am.ErrorMessage = "Error : Insert Invoice Failed : " + invoiceid.ToString();
                                        am.IsOk = false;
                                        am.Object = "Error :" + lastinvresult?.ToString();
                                    }
                                    // Returns from the older-version path. Only the "405", "404"
                                    // and "400" cases reach the final return.
                                    return am;
                                }
                            }
                            else
                            {
                                // "405" means the customer party was not found. Nothing was
                                // inserted and SettId.Set was not called.
                                am.Code = "405";
                                am.ErrorMessage = "Error : Result NULL";
                                am.IsOk = false;
                                am.Object = "Error : GNR.Party Not Found";
                            }
                        }
                        catch (Exception ex)
                        {
                            // Unlike the outer catch, this one can run after the header insert,
                            // for example when an exception escapes the item loop setup. In that
                            // case a header row may already exist.
                            am.ErrorMessage = "Error Can't Insert Invoice";
                            am.IsOk = false;
                            am.Code = "404";
                            am.Object = ex.Message;
                        }
                    }
                    else
                    {
                        // Object holds the rejected negative number from GetNumberTrans.
                        am.Code = "400";
                        am.ErrorMessage = "Error : NO NUMBER New";
                        am.IsOk = false;
                        am.Object = number;
                    }
                }
                else
                {
                    // Object holds the non-positive id that came from SettId.GetLastId.
                    am.Code = "400";
                    am.ErrorMessage = "Error : NO ID New";
                    am.IsOk = false;
                    am.Object = invoiceid;
                }
            }
            catch (Exception ex)
            {
                // Uses the same "404" shape as the inner catch, with the exception text in Object.
                am.ErrorMessage = "Error Can't Insert Invoice";
                am.IsOk = false;
                am.Code = "404";
                am.Object = ex.Message;
            }
            // Only the failure results reach this line, because both success paths return earlier.
            return am;
        }
    }
}
