/*
 * Turns a quotation-based invoice request into one SLS.Invoice row and its SLS.InvoiceItem rows,
 * all written inside a single SQL transaction. GenerateInvoiceByQuotationId copies the request
 * onto a ViewModelInvoice and hands it to InsertData. InsertData allocates ids and the invoice
 * number through SettId on the same connection and transaction, resolves the creator and the
 * customer party, and writes the header. It then writes each line, sets UsedQuantity on the linked
 * quotation lines and closes the quotation before committing. Expected failures come back as
 * "Application Error : ..." strings, and exceptions are rethrown as new exceptions with the same
 * prefix.
 */
using Dapper;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Serilog;
using Newtonsoft.Json.Serialization;
using LorviVan.Extensions;
using LorviVan.Helper;
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Nornevel.FMK;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Writes the invoice made from a quotation through InsertData, copying the header and
        /// each line, with its QuotationItemRef, onto the ViewModelInvoice that InsertData takes.
        /// </summary>
        public Task<string> GenerateInvoiceByQuotationId(ViewModelMainInvoice item)
        {
            // Header fields are copied by matching properties; the lines are a list of a different
            // element type, so each one is copied on its own in the next step.
            var invoice = ObjectToObject<ViewModelInvoice>.GetPropertiesFrom(item);
            // A null line list stays null here rather than becoming an empty list.
            invoice.InvoiceItem = item.InvoiceItem?.Select(ObjectToObject<ViewModelInvoiceItems>.GetPropertiesFrom).ToList();
            return InsertData(invoice);
        }

        /// <summary>
        /// On success, returns the new invoice id and invoice number joined by "&amp;". Every other
        /// outcome either returns a message starting with "Application Error :" or throws.
        /// </summary>
        public async Task<string> InsertData(ViewModelInvoice item)
        {
            // The connection belongs to this call alone; the outer finally closes it on every
            // path, including the early returns.
            var dbNornevel = new SqlConnection(__connectionstring);
            try
            {
                SqlTransaction trans = null;
                try
                {
                    // The transaction is begun before any id or number is drawn, so every SettId
                    // call and every query below runs inside it and is undone with it.
                    if(dbNornevel.State == ConnectionState.Closed)await dbNornevel.OpenAsync();
                    trans = dbNornevel.BeginTransaction();
                    //------------------- 
                    var SetConfig = NornevelConfiguration.GetNornevelConfiguration();
                    // This return skips the explicit rollback; only the outer finally closes the
                    // connection afterwards.
                    if (SetConfig == null){ return "Application Error : Config Is Null"; }
                    //-------------------
                    var InvoiceId = SettId.GetNextIdAndUpdateTrans("SLS.Invoice", dbNornevel, trans);
                    //-------------------
                    var EntityTypeName = "[SLS].[Invoice]";
                    // Fiscal year and sale type fall back to the configured defaults. Together
                    // they pick the number series that GetNumberTrans draws from.
                    var FiscalYarsRfd = item.FiscalYearsRef ?? SetConfig.DefaultFiscalYearsRef;
                    var SaleTypeRef = item.SaleTypeRef ?? SetConfig.DefaultSaleTypeRef;
                    // The number is drawn inside the transaction, so a rollback undoes the draw
                    // together with the invoice.
                    var InvoiceNumber = SettId.GetNumberTrans(EntityTypeName, FiscalYarsRfd, null, SaleTypeRef, "SG.Sales.InvoiceManagement.Common.InvoiceRow", dbNornevel, trans);
                    //-------------------
                    if ((item.Creator != null) && (item.Creator > 0))
                    {
                        // A positive Creator is checked against FMK.User by id. When no row
                        // matches, the value given in the request is left unchanged.
                        string query1 = "SELECT UserID AS Creator FROM FMK.[User] WHERE  (UserId = @Username)";
                        var val1 = new { Username = item.Creator };
                        var User1 = dbNornevel.QueryFirstOrDefault<GenerateQuotationByCode>(query1, val1, transaction: trans, commandType: CommandType.Text);
                        if (User1 != null) item.Creator = User1.Creator;
                    }                                        
                    //-------------------
                    var Username = item.Email?.Trim();
                    // Logs the trimmed email before any check, so an empty or placeholder value is
                    // logged as well.
                    LogWriter._LoggerMe(Username, ",", ",");
                    // Placeholder values such as "null", "NULL", "string" or "STRING" count as no
                    // email. A value of only spaces becomes "" after Trim and is also skipped.
                    if (!((Username == null) || Username == "" || Username == " " || Username == "null" || Username == "NULL" || Username == "string" || Username == "STRING" ))
                    {
                        // When the email matches a user name, that user's id replaces any Creator
                        // resolved above, so the email takes precedence over the id.
                        string query = "SELECT UserID AS Creator FROM FMK.[User] WHERE (UserName = @Username)";
                        var val = new { Username = Username };
                        var User = dbNornevel.QueryFirstOrDefault<GenerateQuotationByCode>(query, val, transaction: trans, commandType: CommandType.Text);
                        if (User != null) item.Creator = User.Creator;
                        LogWriter._LoggerMe(JsonConvert.SerializeObject(User), ",", ",");
                        LogWriter._LoggerMe(item.Creator.ToString(), ",", ",");
                    }
                    //-------------------
                    var Number = item.Number;
                    // A missing or non-positive Number is replaced on the request. The header row
                    // built below still takes InvoiceNumber for its Number.
                    if((Number == null) || (Number <= 0) || (Number == 0))item.Number = InvoiceNumber;
                    //--------------------
                    string query0 = "SELECT ACC.DL.Code, GNR.Party.Name, GNR.Party.LastName, GNR.Party.PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef Where ACC.DL.Code = @Code  OR GNR.Party.PartyId = @PartyId";
                    var val0 = new { Code = item.CustomerPartyCode, PartyId = item.CustomerPartyRef };
                    var Party = dbNornevel.QueryFirstOrDefault<VMParty>(query0, val0, transaction: trans, commandType: CommandType.Text);
                    if (Party != null)
                    {
                        //--------------------
                        var invoice = new Invoice { Date = item.Date ?? DateTime.Now.Date, FiscalYearRef = item.FiscalYearsRef ?? SetConfig?.DefaultFiscalYearsRef ?? 1, SaleTypeRef = item.SaleTypeRef ?? SetConfig?.DefaultSaleTypeRef ?? 1, PartyAddressRef = item.PartyAddressRef ?? null, CustomerRealName = Party.Name + " " + Party.LastName , CustomerRealName_En = Party.Name + " " + Party.LastName, CustomerPartyRef = Party.PartyId, Price = item.Price, PriceInBaseCurrency = item.PriceInBaseCurrency ?? item.Price, Discount = item.Discount, DiscountInBaseCurrency = item.DiscountInBaseCurrency ?? item.Discount, Addition = item.Addition, AdditionInBaseCurrency = item.AdditionInBaseCurrency ?? item.Addition, Tax = item.Tax, TaxInBaseCurrency = item.TaxInBaseCurrency ?? item.Tax, Duty = item.Duty, DutyInBaseCurrency = item.DutyInBaseCurrency ?? item.Duty, NetPrice = item.NetPrice, NetPriceInBaseCurrency = item.NetPriceInBaseCurrency ?? item.NetPrice, Number = InvoiceNumber, CurrencyRef = item.CurrencyRef ?? SetConfig?.DefaultCurrencyRef ?? 1, DeliveryLocationRef = 1, CreationDate = DateTime.Now, Creator = item.Creator ?? SetConfig?.DefaultUserRef ?? 1, BaseOnInventoryDelivery = false, Version = 1, State = 1, SLRef = SetConfig?.SLDLRef ?? 1, Rate = 1, QuotationRef = item.QuotationRef, LastModifier = item.Creator ?? SetConfig?.DefaultUserRef ?? 1, LastModificationDate = DateTime.Now, AdditionFactorInBaseCurrency_VatEffective = 0, AdditionFactor_VatEffective = 0, AdditionFactorInBaseCurrency_VatIneffective = 0, AdditionFactor_VatIneffective = 0, InvoiceId = InvoiceId , SettlementType = 1 , ShouldControlCustomerCredit = true, Description = item.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>")};
                        // Each public property of the invoice object becomes a named parameter for
                        // the INSERT below.
                        var InvoiceParam = new DynamicParameters(invoice);
                        //--------------------
                        var q5LastId = "INSERT INTO [SLS].[Invoice] ([InvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[DeliveryLocationRef] ,[State] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef] ,[BaseOnInventoryDelivery] ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective], [SettlementType] , [PartyAddressRef] , [Description]) VALUES (@InvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @Number, @Date, @CurrencyRef, @SLRef, @DeliveryLocationRef, @State, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate,@LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef, @BaseOnInventoryDelivery, @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @SettlementType , @PartyAddressRef , @Description)";
                        // A plain INSERT produces no result set, so ExecuteScalarAsync gives null,
                        // and null is the branch that goes on to write the lines.
                        var Id = await dbNornevel.ExecuteScalarAsync<string>(q5LastId, InvoiceParam, trans);
                        if (Id == null)
                        {
                            // The extra-data id is drawn inside the transaction, even though the
                            // extra-data row itself is written only after the commit.
                            var ExtraDataId = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", dbNornevel, trans);
                            //-------------------

                            if (item.InvoiceItem.Any())
                            {
                                // RowID numbers the lines from 1 in input order; three lines get
                                // 1, 2 and 3.
                                int rowId = 1;
                                foreach (var InvItem in item.InvoiceItem)
                                {                                    
                                    // A line id is drawn before the item is looked up. On a miss
                                    // the draw is undone by the rollback below.
                                    var InvoItem = SettId.GetNextIdAndUpdateTrans("SLS.InvoiceItem", dbNornevel, trans);
                                    //--------------------
                                    var query = "SELECT I.ItemID, I.Type, I.Code, ISS.StockRef, ISS.Quantity - ISS.SaleQuantity AS Quantity FROM INV.Item AS I LEFT OUTER JOIN INV.ItemStockSummary AS ISS ON I.ItemID = ISS.ItemRef AND ISS.StockRef = @StockRef WHERE (I.ItemID = @ItemID) OR (I.Code = @Code)";
                                    var param = new { Code = InvItem.Code, ItemID = InvItem.ItemRef, StockRef = InvItem.StockRef };
                                    var Item = dbNornevel.QueryFirstOrDefault<ViewItem>(query, param, transaction: trans, commandType: CommandType.Text);
                                    //--------------------
                                    if (Item != null)
                                    {
                                        // Line amounts are copied from the request, with
                                        // base-currency fields mirroring them at Rate 1. A missing
                                        // description becomes "" rather than NULL, and ItemRef
                                        // takes the id of the item found, not the requested one.
                                        var invoiceItem = new InvoiceItem
                                        {
                                            InvoiceItemID = InvoItem,
                                            RowID = rowId,
                                            Tax = InvItem.Tax,
                                            Duty = InvItem.Duty,
                                            DutyInBaseCurrency = InvItem.Duty,
                                            NetPrice = InvItem.NetPrice,
                                            AdditionFactorInBaseCurrency_VatEffective = 0,
                                            AdditionFactorInBaseCurrency_VatIneffective = 0,
                                            AdditionFactor_VatEffective = 0,
                                            AdditionFactor_VatIneffective = 0,
                                            Addition = InvItem.Addition,
                                            AdditionInBaseCurrency = InvItem.Addition,
                                            AggregateAmountDiscountRate = 0,
                                            AggregateAmountPercentDiscount = 0,
                                            AggregateAmountPriceDiscount = 0,
                                            CustomerDiscount = InvItem.CustomerDiscount ?? 0,
                                            CustomerDiscountRate = InvItem.CustomerDiscountRate ?? 0,
                                            Description = InvItem.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>") ?? "",
                                            Description_En = InvItem.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>") ?? "",
                                            Discount = InvItem.Discount ?? 0,
                                            DiscountInBaseCurrency = InvItem.Discount ?? 0,
                                            Fee = InvItem.Fee,
                                            InvoiceRef = InvoiceId,
                                            ItemRef = Item.ItemID,
                                            NetPriceInBaseCurrency = InvItem.NetPrice,
                                            Price = InvItem.Price,
                                            PriceInBaseCurrency = InvItem.Price,
                                            PriceInfoDiscountRate = 0,
                                            PriceInfoPercentDiscount = 0,
                                            PriceInfoPriceDiscount = 0,
                                            Quantity = InvItem.Quantity,
                                            Rate = 1,
                                            StockRef = InvItem.StockRef ?? null,
                                            BankFeeForCurrencySale = 0,
                                            BankFeeForCurrencySaleInBaseCurrency = 0,
                                            TaxInBaseCurrency = 0,
                                            QuotationItemRef = InvItem.QuotationItemRef ?? null,
                                        };
                                        // Each property of the line object becomes a named
                                        // parameter.
                                        var param5 = new DynamicParameters(invoiceItem);
                                        // For items whose Type is 2, a null @StockRef is added to
                                        // the parameters next to the value taken from invoiceItem.
                                        if (Item.Type == 2) param5.Add("@StockRef", null);
                                        //--------------------
                                        var q5 = "INSERT INTO [SLS].[InvoiceItem] ([InvoiceItemID] ,[InvoiceRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En] ,[BankFeeForCurrencySale],[BankFeeForCurrencySaleInBaseCurrency],[QuotationItemRef]) VALUES (@InvoiceItemID, @InvoiceRef, @RowID, @ItemRef, @TracingRef, @StockRef, @Quantity, @Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, @CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate,@Description,@Description_En ,@BankFeeForCurrencySale,@BankFeeForCurrencySaleInBaseCurrency, @QuotationItemRef)";
                                        // res is the number of rows the INSERT affected.
                                        var res = await dbNornevel.ExecuteAsync(q5, param5, trans);
                                        if (res == 0)
                                        {
                                            await trans.RollbackAsync();
                                            await dbNornevel.CloseAsync();
                                        }
                                        //-------------------
                                        if (InvItem.QuotationItemRef != null)
                                        {
                                            // UsedQuantity is overwritten with this line's
                                            // quantity, not increased by it. A quotation line at 2
                                            // that is invoiced for 5 ends at 5.
                                            var query7 = "UPDATE [SLS].[QuotationItem] SET UsedQuantity = @UsedQuantity WHERE QuotationItemID = @QuotationItemID";
                                            var param7 = new { UsedQuantity = InvItem.Quantity, QuotationItemID = InvItem.QuotationItemRef };
                                            var Result7 = await dbNornevel.ExecuteAsync(query7, param7, trans);
                                        }
                                        //-------------------
                                        
                                    }
                                    else
                                    {                                        
                                        // One unknown item aborts the whole invoice: the header
                                        // and every line written so far are rolled back together.
                                        await trans.RollbackAsync();
                                        await dbNornevel.CloseAsync();
                                        return "Application Error : Item Not Found";                                                                    
                                    }
                                    rowId++;
                                }
                                //-------------------
                                var query6 = "UPDATE [SLS].[Quotation] SET Closed = @Closed Where QuotationID = @QuotationID";
                                // The quotation is closed by the same QuotationRef that was stored
                                // on the invoice header.
                                var param6 = new { Closed = true, QuotationID = item.QuotationRef };
                                // The number of rows updated is not checked; a quotation id that
                                // matches nothing still leads to a commit.
                                var Result6 = await dbNornevel.ExecuteAsync(query6, param6, trans);
                                //-------------------                                
                                await trans.CommitAsync();
                                // The connection is closed before the extra-data write, which does
                                // not use this connection or this transaction.
                                await dbNornevel.CloseAsync();
                                var extra = new RepositoryExtraData();
                                // The note is written after the commit through
                                // RepositoryExtraData, so a failure there cannot undo the invoice.
                                // It reuses the id drawn earlier, and its return value is not
                                // used.
                                extra.InsertData(new ViewModelExtraData
                                {
                                    ExtraDataID = ExtraDataId,
                                    Note = item.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"),
                                    Version = 1,
                                    EntityRef = InvoiceId,
                                    EntityTypeName = "SG.Sales.InvoiceManagement.Common.DsInvoice"
                                });
                                // For example, InvoiceId 1045 and InvoiceNumber 37 give "1045&37";
                                // callers split the result on "&".
                                return InvoiceId.ToString() + "&" + InvoiceNumber.ToString();

                            }
                            else
                            {                                
                                // An invoice with no lines is rejected, and the header written
                                // above is undone with the transaction.
                                await trans.RollbackAsync();
                                // Closing here is repeated by the outer finally; closing an
                                // already closed SqlConnection does nothing.
                                await dbNornevel.CloseAsync();
                                return "Application Error : Item Invoice Not Found";                                
                            }                            
                        }
                        else
                        {                            
                            // A non-null scalar from the INSERT is treated as a failure, and its
                            // text is appended to the message.
                            await trans.RollbackAsync();
                            await dbNornevel.CloseAsync();
                            return "Application Error : Insert Invoice Failed  : " + Id;                            
                        }
                    }
                    else
                    {                        
                        await trans.RollbackAsync();
                        await dbNornevel.CloseAsync();
                        // The message echoes both keys the party was searched by, the DL code and
                        // the party id.
                        return "Application Error : Party Not Found : " + item.CustomerPartyCode.ToString() + " " + item.CustomerPartyRef.ToString();
                    }
                }
                catch (Exception ex)
                {                  
                    // The inner exception's message is preferred when one exists, since it usually
                    // carries the database error. The new exception is thrown without the original
                    // as its inner exception.
                    if (ex.InnerException != null)
                    {
                        await dbNornevel.CloseAsync();
                        throw new Exception("Application Error : " + ex.InnerException.Message);
                    }
                    else
                    {
                        await dbNornevel.CloseAsync();
                        throw new Exception("Application Error : " + ex.Message);
                    }
                }
            }
            finally
            {
                // Runs after every return and every rethrow above, so each path ends with the
                // connection closed.
                await dbNornevel.CloseAsync();
            }
        }        

    }

}
