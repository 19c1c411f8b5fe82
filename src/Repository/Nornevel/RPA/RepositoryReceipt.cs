/*
 * Creates and reads receipts in SQL Server through Dapper. GenerateReceipt first fills defaults on
 * the incoming GenerateReceipt object in place. It then inserts one RPA.ReceiptHeader row and any
 * cheque, draft and POS rows, all in one transaction on one connection, with each child row
 * pointing back to the header through ReceiptHeaderRef. Failures come back as strings starting
 * with "Application Error : " rather than as exceptions. The three Get methods read headers of the
 * configured default fiscal year from RPA.vwReceiptHeader, fetch their drafts, cheques and POS
 * rows in batches, and attach them to their headers.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using static LorviVan.Model.DTO.DataModelReceipt;
using LorviVan.ViewModels.Nornevel.ViewModelReceiptHeader;

namespace LorviVan.Repository.Nornevel.RPA;

/// <summary>
/// Has no fields. Each method opens its own connection from Connection.SepiNornevel() and reads
/// NornevelConfiguration afresh, so calls share no state.
/// </summary>
public class RepositoryReceipt
{

    /// <summary>
    /// The header is inserted before any child row, because every child stores HeaderIdNumber as
    /// its ReceiptHeaderRef. A child item that fails its checks is skipped silently and does not
    /// stop the receipt. The caller's object and its child lists are changed in place by the
    /// defaulting below, so the caller sees the filled-in values afterwards.
    /// </summary>
    public async Task<string?> GenerateReceipt(GenerateReceipt value)
    {
        
        // Without configuration no connection is opened and nothing is written.
        var config = NornevelConfiguration.GetNornevelConfiguration();
        if (config == null)
        {
            return "Application Error : Config Null";
        }

        // The connection is not in a using block. The finally clause at the end closes it on every
        // path, including the early return after a failed header insert.
        var con = new System.Data.SqlClient.SqlConnection(Connection.SepiNornevel());
        if (con.State == System.Data.ConnectionState.Closed)
        {
            await con.OpenAsync();
        }
        // Every SettId call and every insert below receives this connection and transaction.
        // Whatever they write therefore commits or rolls back together with the receipt rows.
        var transaction = await con.BeginTransactionAsync();
        try
        {
            #region Insert ReceiptHeader

            // The header's primary key. It is also the ReceiptHeaderRef of every child row and the
            // value returned on success.
            int HeaderIdNumber = SettId.GetNextIdAndUpdateTrans("RPA.ReceiptHeader", con, transaction, 1);
            // Receipt number for the fiscal year. A result of 0 is replaced by a random number
            // from 10000 to 99998, because Random.Next excludes its upper bound. The same Random
            // instance is reused later for the cheque SecondNumber fallback.
            int GetNumberReceipt = SettId.GetNumberTrans("RPA.ReceiptHeader", value.FiscalYearRef ?? config?.DefaultFiscalYearsRef ?? 1, null, null, "", con, transaction);
            Random rnd = new Random();
            if (GetNumberReceipt == 0)
                GetNumberReceipt = rnd.Next(10000, 99999);

            // A number supplied by the caller wins. The cheque, draft and POS rows store the same
            // number as HeaderNumber.
            if (value.Number is null or 0)
                value.Number = GetNumberReceipt;

            // Defaults to today with the time part cut off, taken from the server's local clock.
            value.Date ??= DateTime.Now.Date;
            // Each reference left null or 0 takes its configured default, or 1 when that
            // configuration property is null. Zero is treated exactly like a missing value.
            if (value.CurrencyRef is null or 0)
                value.CurrencyRef = config?.DefaultCurrencyRef ?? 1;
            if (value.CashRef is null or 0)
                value.CashRef = config?.SLDLRef ?? 1;
            if (value.FiscalYearRef is null or 0)
                value.FiscalYearRef = config?.DefaultFiscalYearsRef ?? 1;

            if (value.Type is null or 0)
                value.Type = 1;
            if (value.AccountSlRef is null or 0)
                value.AccountSlRef = config?.AccDLRef ?? 1;
            // Rate must be set before the base-currency fallbacks below. A null Rate would make
            // the product null, whereas the default 1 keeps the amount unchanged.
            if (value.Rate is null or 0)
                value.Rate = 1;
            if (value.CashRef is null or 0)
                value.CashRef = null;
            // Placeholder texts such as "string" or "null", in the listed casings, count as no
            // description. The header row then stores an empty string in both Description and
            // Description_En.
            if (value.Description is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING")
                value.Description = null;
            // Base-currency amounts fall back to the plain amounts converted by Rate when they are
            // missing or zero. For example, Amount 500 with Rate 3 stores 1500 as
            // AmountInBaseCurrency.
            if (value.AmountInBaseCurrency is null or 0)
                value.AmountInBaseCurrency = value.Amount * value.Rate;
            // As with the amount, a null Discount keeps the product null, and the parameter object
            // below then stores 0.
            if (value.DiscountInBaseCurrency is null or 0)
                value.DiscountInBaseCurrency = value.Discount * value.Rate;
            if (value.TotalAmountInBaseCurrency is null or 0)
                value.TotalAmountInBaseCurrency = value.TotalAmount * value.Rate;
            // Dapper fills each @name placeholder from the property of the same name on the
            // parameter object built below, so a column added here needs a matching property
            // there.
            string SQLReceiptHeader = "INSERT INTO [RPA].[ReceiptHeader] ([ReceiptHeaderId] ,[Type] ,[AccountSlRef] ,[DlRef] ,[Number] ,[Date] ,[CurrencyRef] ,[Description] ,[Description_En] ,[Discount] ,[TotalAmount] ,[ItemType] ,[State] ,[CreatorForm] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[Version] ,[Rate] ,[CashRef] ,[Amount] ,[AmountInBaseCurrency] ,[FiscalYearRef] ,[VoucherRef] ,[DiscountRate] ,[DiscountInBaseCurrency] ,[Guid] ,[TotalAmountInBaseCurrency]) VALUES (@ReceiptHeaderId ,@Type ,@AccountSlRef ,@DlRef ,@Number ,@Date ,@CurrencyRef ,@Description ,@Description_En ,@Discount ,@TotalAmount ,@ItemType ,@State ,@CreatorForm ,@Creator ,@CreationDate ,@LastModifier ,@LastModificationDate ,@Version ,@Rate ,@CashRef ,@Amount ,@AmountInBaseCurrency ,@FiscalYearRef ,@VoucherRef ,@DiscountRate ,@DiscountInBaseCurrency ,@Guid ,@TotalAmountInBaseCurrency)";
            // FiscalYearRef is taken from value.FiscalYearRef, the same year the number lookup
            // above used.
            var xParm = new DataModelReceiptHeader
            {
                ReceiptHeaderId = HeaderIdNumber,
                Type = value.Type ?? 1,
                AccountSlRef = value.AccountSlRef ?? 1,
                DlRef = value.DlRef,
                Number = value.Number ?? 1,
                CurrencyRef = value.CurrencyRef ?? 1,
                Description = value.Description ?? "",
                Description_En = value.Description ?? "",
                Discount = value.Discount ?? 0,
                TotalAmount = value.TotalAmount ?? 0,
                ItemType = 2,
                State = 2,
                CreatorForm = "17",
                Creator = config?.DefaultUserRef ?? 1,
                LastModifier = config?.DefaultUserRef ?? 1,
                CreationDate = DateTime.Now,
                LastModificationDate = DateTime.Now,
                Version = 1,
                Rate = value.Rate ?? 1,
                CashRef = value.CashRef ?? 1,
                Amount = value.Amount ?? 0,
                AmountInBaseCurrency = value.AmountInBaseCurrency ?? value.Amount ?? 0,
                FiscalYearRef = value.FiscalYearRef ?? config?.DefaultFiscalYearsRef ?? 1,
                VoucherRef = null,
                DiscountRate = value.DiscountRate ?? 0,
                DiscountInBaseCurrency = value.DiscountInBaseCurrency ?? value.Discount ?? 0,
                Guid = null,
                TotalAmountInBaseCurrency = value.TotalAmountInBaseCurrency ?? value.TotalAmount ?? 0,
                Date = value.Date ?? DateTime.Now.Date,
                ReceiptAmount = value.ReceiptAmount ?? 0,
            };
            // Every header created here gets ItemType 2, State 2, CreatorForm "17", Version 1, no
            // voucher and no Guid. Both creator and last modifier are set to the configured
            // default user.
            var parm = new DynamicParameters(xParm);
            // The transaction must be passed on every command, because SqlClient rejects a command
            // on a connection that has an open transaction unless the command is enlisted in it.
            int resulttransactionSQLcmd = await con.ExecuteAsync(SQLReceiptHeader, parm, transaction);
            // An insert that affects anything other than one row rolls everything back and
            // returns an application error.
            if (resulttransactionSQLcmd != 1)
            {
                await transaction.RollbackAsync();
                await con.CloseAsync();
                return "Application Error : Receipt header was not saved";
            }
            #endregion

            #region Add Cheuqe
            // Cheques are optional. A null or empty list inserts none and skips the SecondNumber
            // lookup.
            if (value.ReceiptCheque != null && value.ReceiptCheque.Count > 0)
            {

                // Starting SecondNumber for this receipt's cheques, looked up once per call for
                // the fiscal year. A result of 0 becomes a random value from 10000 to 99998.
                int GetNumberReceiptCheque = SettId.GetNumberTrans("RPA.ReceiptCheque", value.FiscalYearRef ?? config?.DefaultFiscalYearsRef ?? 1, null, null, "", con, transaction);
                if (GetNumberReceiptCheque == 0)
                    GetNumberReceiptCheque = rnd.Next(10000, 99999);

                string SQLReceiptCheque = "INSERT INTO [RPA].[ReceiptCheque] ([ReceiptChequeId] ,[Number] ,[SecondNumber] ,[IsGuarantee] ,[AccountNo] ,[Amount] ,[Date] ,[Description] ,[Description_En] ,[Version] ,[State] ,[CashRef] ,[ReceiptHeaderRef] ,[BankRef] ,[BranchCode] ,[BranchTitle] ,[LocationRef] ,[HeaderNumber] ,[HeaderDate] ,[CurrencyRef] ,[Rate] ,[AmountInBaseCurrency] ,[BankBranchRef] ,[DlRef] ,[Type] ,[InitState] ,[SayadCode] ,[ChequeOwner]) VALUES (@ReceiptChequeId ,@Number ,@SecondNumber ,@IsGuarantee ,@AccountNo ,@Amount ,@Date ,@Description ,@Description_En ,@Version ,@State ,@CashRef ,@ReceiptHeaderRef ,@BankRef ,@BranchCode ,@BranchTitle ,@LocationRef ,@HeaderNumber ,@HeaderDate ,@CurrencyRef ,@Rate ,@AmountInBaseCurrency ,@BankBranchRef ,@DlRef ,@Type ,@InitState ,@SayadCode ,@ChequeOwner)";

                foreach (var data in value.ReceiptCheque)
                {
                    // A cheque Number that is blank, a placeholder or "0" gets a random four-digit
                    // value from 1000 to 9998. A new Random is created for each item.
                    Random rndChequeNumber = new Random();
                    if (data.Number is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.Number = rndChequeNumber.Next(1000, 9999).ToString();
                    if (data.Description is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING")
                        data.Description = null;
                    if(data.Rate is null or 0)
                        data.Rate = 1;
                    if (data.CashRef is null or 0)
                        data.CashRef = null;
                    // Unlike the header, this fallback does not multiply by the rate; it copies
                    // Amount as it is.
                    if(data.AmountInBaseCurrency is null or 0)
                        data.AmountInBaseCurrency = data.Amount;
                    // Blank or placeholder optional texts become null. In the row, ChequeOwner,
                    // BranchCode and BranchTitle are then written as empty strings, while
                    // SayadCode and AccountNo stay null.
                    if (data.ChequeOwner is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.ChequeOwner = null;
                    if (data.SayadCode is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.SayadCode = null;
                    if (data.BranchCode is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.BranchCode = null;
                    if (data.BranchTitle is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.BranchTitle = null;
                    if (data.AccountNo is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.AccountNo = null;
                    // A cheque without its own currency takes the header's, which has already been
                    // defaulted above.
                    if (data.CurrencyRef is null or 0)
                        data.CurrencyRef = value.CurrencyRef ?? config?.DefaultCurrencyRef ?? 1;
                    // A cheque without a bank is skipped. It gets no id and no history row, and it
                    // does not advance SecondNumber.
                    if (data.BankRef is null or 0)
                    {
                        continue;
                    }
                    // Only a negative or zero DlRef skips the cheque. A null DlRef matches neither
                    // pattern, so it is inserted with DlRef null.
                    if(data.DlRef is < 0 or 0)
                    {
                        continue;
                    }
                    // The id is fetched only after both skip checks pass, so skipped cheques take
                    // no id.
                    int HeaderIdNumberReceiptCheque = SettId.GetNextIdAndUpdateTrans("RPA.ReceiptCheque", con, transaction, 1);

                    // Date is today, while HeaderDate is the receipt date. Rate is written as 1
                    // for every cheque, and IsGuarantee false, State 1, Type 1 and InitState 1 are
                    // fixed. CurrencyRef was defaulted above, so its ?? 1 here does not change it.
                    var xParmCheque = new DataModelCheque
                    {
                        ReceiptChequeId = HeaderIdNumberReceiptCheque,
                        Number = data.Number,
                        SecondNumber = GetNumberReceiptCheque.ToString(),
                        IsGuarantee = false,
                        AccountNo = data.AccountNo,
                        Amount = data.Amount ?? 0,
                        Date = DateTime.Now.Date,
                        Description = data.Description ?? "",
                        Description_En = data.Description ?? "",
                        Version = 1,
                        State = 1,
                        CashRef = data.CashRef,
                        ReceiptHeaderRef = HeaderIdNumber,
                        BankRef = data.BankRef,
                        BranchCode = data.BranchCode ?? "",
                        BranchTitle = data.BranchTitle ?? "",
                        LocationRef = null,
                        HeaderNumber = value.Number ?? GetNumberReceipt,
                        HeaderDate = value.Date ?? DateTime.Now.Date,
                        CurrencyRef = data.CurrencyRef ?? 1,
                        Rate = 1,
                        AmountInBaseCurrency = data.AmountInBaseCurrency ?? value.Amount ?? 0,
                        BankBranchRef = null,
                        DlRef = data.DlRef,
                        Type = 1,
                        InitState = 1,
                        SayadCode = data.SayadCode,
                        ChequeOwner = data.ChequeOwner ?? "",
                    };
                    var parmCheque = new DynamicParameters(xParmCheque);
                    // SecondNumber advances only for cheques that reach this point. Example: a
                    // start of 120 with three cheques, the second one without a bank, gives
                    // SecondNumbers 120 and 121.
                    GetNumberReceiptCheque++;
                    var resulttransactionSQLcmdCheque = await con.ExecuteAsync(SQLReceiptCheque, parmCheque, transaction);

                    // Each inserted cheque gets exactly one history row with State 1 and Type 11.
                    // The row points to the new cheque through ReceiptChequeRef, and every other
                    // reference is null.
                    var SQLReceiptChequeHistory = "INSERT INTO [RPA].[ReceiptChequeHistory] ([ReceiptChequeHistoryId] ,[State] ,[Type] ,[Date] ,[ReceiptChequeHistoryRef] ,[ReceiptChequeRef] ,[ReceiptChequeBankingItemRef] ,[PaymentChequeOtherRef] ,[RefundChequeItemRef]) VALUES (@ReceiptChequeHistoryId ,@State ,@Type ,@Date ,@ReceiptChequeHistoryRef ,@ReceiptChequeRef ,@ReceiptChequeBankingItemRef ,@PaymentChequeOtherRef ,@RefundChequeItemRef)";
                    
                    int HeaderIdNumberReceiptChequeHistory = SettId.GetNextIdAndUpdateTrans("RPA.ReceiptChequeHistory", con, transaction, 1);

                    var xParmChequeHis = new DataModelReceiptChequeHistory
                    {
                        State = 1,
                        Type = 11,
                        Date = DateTime.Now.Date,
                        ReceiptChequeRef = HeaderIdNumberReceiptCheque,
                        PaymentChequeOtherRef = null,
                        ReceiptChequeBankingItemRef = null,
                        ReceiptChequeHistoryId = HeaderIdNumberReceiptChequeHistory,
                        ReceiptChequeHistoryRef = null,
                        RefundChequeItemRef = null,
                    };
                    var parmChequeHis = new DynamicParameters(xParmChequeHis);
                    
                    var resulttransactionSQLcmdChequeHistory = await con.ExecuteAsync(SQLReceiptChequeHistory, parmChequeHis, transaction);
                }
            }
            #endregion

            #region Add ReceiptDraft
            // Drafts get the same Number, Description, rate and currency defaults as cheques, but
            // they have no SecondNumber counter and no history row.
            if (value.ReceiptDraft != null && value.ReceiptDraft.Count > 0)
            {


                string SQLReceiptDraft = "INSERT INTO [RPA].[ReceiptDraft] ([ReceiptDraftId] ,[Number] ,[Date] ,[Amount] ,[BankAccountRef] ,[Description] ,[Description_En] ,[Version] ,[ReceiptHeaderRef] ,[HeaderNumber] ,[HeaderDate] ,[CurrencyRef] ,[Rate] ,[AmountInBaseCurrency]) VALUES (@ReceiptDraftId ,@Number ,@Date ,@Amount ,@BankAccountRef ,@Description ,@Description_En ,@Version ,@ReceiptHeaderRef ,@HeaderNumber ,@HeaderDate ,@CurrencyRef ,@Rate ,@AmountInBaseCurrency)";

                foreach (var data in value.ReceiptDraft)
                {
                    Random rndChequeNumber = new Random();
                    if (data.Number is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING" or "0")
                        data.Number = rndChequeNumber.Next(1000, 9999).ToString();
                    if (data.Description is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING")
                        data.Description = null;
                    if (data.Rate is null or 0)
                        data.Rate = 1;
                    if (data.AmountInBaseCurrency is null or 0)
                        data.AmountInBaseCurrency = data.Amount;
                    if (data.CurrencyRef is null or 0)
                        data.CurrencyRef = value.CurrencyRef ?? config?.DefaultCurrencyRef ?? 1;
                    // A draft is skipped only when BankAccountRef is negative or zero. A null
                    // BankAccountRef passes this check and is stored as 1 by the parameter object
                    // below.
                    if (data.BankAccountRef is < 0 or 0)
                    {
                        continue;
                    }
                    // The id is fetched after the skip check, so skipped drafts take none.
                    int ReceiptDraftIdNumberReceiptCheque = SettId.GetNextIdAndUpdateTrans("RPA.ReceiptDraft", con, transaction, 1);

                    // value.Number and value.Date were set above, so their ?? fallbacks here do
                    // not change the result. Rate is written as 1, as for cheques.
                    var xParmChequeReceiptDraft = new DataModelReceiptDraft
                    {
                        ReceiptDraftId = ReceiptDraftIdNumberReceiptCheque,
                        Number = data.Number,
                        Amount = data.Amount ?? 0,
                        Date = DateTime.Now.Date,
                        Description = data.Description ?? "",
                        Description_En = data.Description ?? "",
                        Version = 1,
                        BankAccountRef = data.BankAccountRef ?? 1,
                        ReceiptHeaderRef = HeaderIdNumber,
                        HeaderNumber = value.Number ?? GetNumberReceipt,
                        HeaderDate = value.Date ?? DateTime.Now.Date,
                        CurrencyRef = data.CurrencyRef ?? config?.DefaultCurrencyRef ?? 1,
                        Rate = 1,
                        AmountInBaseCurrency = data.AmountInBaseCurrency ?? value.Amount ?? 0,
                    };
                    var parmChequeReceiptDraft = new DynamicParameters(xParmChequeReceiptDraft);
                    var resulttransactionSQLcmdCheque = await con.ExecuteAsync(SQLReceiptDraft, parmChequeReceiptDraft, transaction);
                }  
            }
            #endregion

            #region Add ReceiptPos
            // Each POS item is checked for PosRef before any normalization, so a skipped item is
            // left unchanged in the caller's list.
            if (value.ReceiptPos != null && value.ReceiptPos.Count > 0)
            {
                string SQLReceiptPos = "INSERT INTO [RPA].[ReceiptPos] ([ReceiptPosId] ,[PosRef] ,[Amount] ,[state] ,[Version] ,[ReceiptHeaderRef] ,[HeaderNumber] ,[HeaderDate] ,[CurrencyRef] ,[Rate] ,[AmountInBaseCurrency] ,[TrackingCode]) VALUES (@ReceiptPosId ,@PosRef ,@Amount ,@state ,@Version ,@ReceiptHeaderRef ,@HeaderNumber ,@HeaderDate ,@CurrencyRef ,@Rate ,@AmountInBaseCurrency ,@TrackingCode)";

                foreach (var data in value.ReceiptPos)
                {
                    // Only a negative or zero PosRef skips the item. A null PosRef passes and is
                    // stored as null.
                    if (data.PosRef is < 0 or 0)
                    {
                        continue;
                    }
                    if (data.Rate is null or 0)
                        data.Rate = 1;
                    if (data.AmountInBaseCurrency is null or 0)
                        data.AmountInBaseCurrency = data.Amount;
                    if (data.CurrencyRef is null or 0)
                        data.CurrencyRef = value.CurrencyRef ?? config?.DefaultCurrencyRef ?? 1;
                    // TrackingCode is cleaned up here before the row below stores it.
                    if(data.TrackingCode is null or "" or "null" or "Null" or "NULL" or "String" or "string" or "STRING")
                        data.TrackingCode = null;
                    int ReceiptPosIdNumberReceiptCheque = SettId.GetNextIdAndUpdateTrans("RPA.ReceiptPos", con, transaction, 1);

                    // Every POS row is written with State 0, Version 1 and Rate 1. TrackingCode
                    // stays null when it was blank or a placeholder.
                    var xParmChequeReceiptPos = new DataModelReceiptPos
                    {
                        ReceiptPosId = ReceiptPosIdNumberReceiptCheque,
                        PosRef = data.PosRef,
                        Amount = data.Amount ?? 0,
                        State = 0,
                        Version = 1,
                        ReceiptHeaderRef = HeaderIdNumber,
                        HeaderNumber = value.Number ?? GetNumberReceipt,
                        HeaderDate = value.Date ?? DateTime.Now.Date,
                        CurrencyRef = data.CurrencyRef ?? config?.DefaultCurrencyRef ?? 1,
                        Rate = 1,
                        AmountInBaseCurrency = data.AmountInBaseCurrency ?? value.Amount ?? 0,
                        TrackingCode = data.TrackingCode,
                    };
                    var parmChequeReceiptPos = new DynamicParameters(xParmChequeReceiptPos);
                    var resulttransactionSQLcmdCheque = await con.ExecuteAsync(SQLReceiptPos, parmChequeReceiptPos, transaction);
                }
            }
            #endregion      

            // The commit happens only after every child loop has finished. An exception from any
            // insert or SettId call jumps to the catch clause and rolls back the header as well.
            await transaction.CommitAsync();
            await con.CloseAsync();

            // Example: a header id of 42 returns "42&42".
            var ResultReceiptHeader = HeaderIdNumber + "&" + HeaderIdNumber;
            return ResultReceiptHeader;
        }
        catch (Exception ex)
        {
            // The exception message gets the same "Application Error : " prefix as the early
            // returns, so callers can tell failure from success by the text alone.
            await transaction.RollbackAsync();
            await con.CloseAsync();
            return "Application Error : " + ex.Message;
        }
        finally
        {
            // Runs after every return in the try and catch clauses. Closing an SqlConnection that
            // is already closed has no effect.
            await con.CloseAsync();
        }
    }

    /// <summary>
    /// Returns every receipt of the configured default fiscal year, newest header id first, each
    /// with its drafts, cheques and POS rows. Null means missing configuration or a failed query;
    /// an empty list means there are no receipts.
    /// </summary>
    public async Task<List<ViewModelReceipt>?> GetReceipt()
    {
        try
        {
            var config = NornevelConfiguration.GetNornevelConfiguration();
            if (config == null) return null;

            // await using disposes the connection on every exit, including the catch path.
            await using var con = new System.Data.SqlClient.SqlConnection(Connection.SepiNornevel());
            if (con.State == System.Data.ConnectionState.Closed)
                await con.OpenAsync();

            var sqlHeader = @"SELECT ReceiptHeaderId, Type, DlRef, Number, Date, Guid, CurrencyRef, Description,  
                        Creator, CreatorName, CreatorName_En, CreationDate, LastModifier, LastModifierName, LastModifierName_En, LastModificationDate, Version, 
                        Discount, ReceiptAmount, TotalAmount, ItemType, CurrencyTitle, State, CreatorForm, DlTitle, DlTitle_En, DlCode, Rate, 
                        CashRef, Amount, CashTitle, CashTitle_En, AmountInBaseCurrency, AccountCode, AccountTitle, AccountTitle_En, 
                        AccountSlRef, FiscalYearRef, VoucherRef, VoucherNumber, VoucherDate, TotalAmountInBaseCurrency, DiscountRate, 
                        DiscountInBaseCurrency, CurrencyTitle_En, CashDlCode, ReceiptAmountInBaseCurrency, IsInitial, IsTransfer, 
                        RelatedToPartySettlement FROM RPA.vwReceiptHeader WHERE FiscalYearRef = @FiscalYearRef ORDER BY ReceiptHeaderId DESC";
            // Headers are filtered only by DefaultFiscalYearsRef. config cannot be null here, so
            // the ?? 1 applies only when that property is null.
            var receipts = (await con.QueryAsync<ViewModelReceipt>(sqlHeader, new { FiscalYearRef = config?.DefaultFiscalYearsRef ?? 1 })).ToList();

            // Distinct keeps a repeated header id from being sent twice in the IN lists below.
            var headerIds = receipts.Select(x => x.ReceiptHeaderId).Distinct().ToList();

            var drafts = new List<ViewModelReceiptDraft>();
            // Dapper expands IN @Ids into one parameter per id, and batches of 1000 keep each
            // query under SQL Server's limit of 2100 parameters. For example, 2500 ids run three
            // queries of 1000, 1000 and 500 per view, and no ids run none.
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptDraft>("SELECT * FROM RPA.vwReceiptDraft WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                drafts.AddRange(b);
            }

            var cheques = new List<ViewModelReceiptCheque>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptCheque>("SELECT * FROM RPA.vwReceiptCheque WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                cheques.AddRange(b);
            }

            var poses = new List<ViewModelReceiptPos>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptPos>("SELECT * FROM RPA.vwReceiptPos WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                poses.AddRange(b);
            }

            // A lookup returns an empty sequence for a missing key, so headers without children
            // get empty lists rather than null.
            var draftLookup = drafts.ToLookup(x => x.ReceiptHeaderRef);
            var chequeLookup = cheques.ToLookup(x => x.ReceiptHeaderRef);
            var posLookup = poses.ToLookup(x => x.ReceiptHeaderRef);

            foreach (var dat in receipts)
            {
                dat.ReceiptDraft = draftLookup[dat.ReceiptHeaderId].ToList();
                dat.ReceiptCheque = chequeLookup[dat.ReceiptHeaderId].ToList();
                dat.ReceiptPos = posLookup[dat.ReceiptHeaderId].ToList();
            }

            return receipts;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Loads one header with its children the same way as GetReceipt. The list has at most the rows
    /// matching that id, and an id outside the default fiscal year gives an empty list, not null.
    /// </summary>
    public async Task<List<ViewModelReceipt>?> GetReceiptById(int id)
    {
        try
        {
            // Configuration is still required here, because the fiscal year filter comes from it.
            var config = NornevelConfiguration.GetNornevelConfiguration();
            if (config == null) return null;

            await using var con = new System.Data.SqlClient.SqlConnection(Connection.SepiNornevel());
            if (con.State == System.Data.ConnectionState.Closed)
                await con.OpenAsync();

            var sqlHeader = @"SELECT ReceiptHeaderId, Type, DlRef, Number, Date, Guid, CurrencyRef, Description,  
                        Creator, CreatorName, CreatorName_En, CreationDate, LastModifier, LastModifierName, LastModifierName_En, LastModificationDate, Version, 
                        Discount, ReceiptAmount, TotalAmount, ItemType, CurrencyTitle, State, CreatorForm, DlTitle, DlTitle_En, DlCode, Rate, 
                        CashRef, Amount, CashTitle, CashTitle_En, AmountInBaseCurrency, AccountCode, AccountTitle, AccountTitle_En, 
                        AccountSlRef, FiscalYearRef, VoucherRef, VoucherNumber, VoucherDate, TotalAmountInBaseCurrency, DiscountRate, 
                        DiscountInBaseCurrency, CurrencyTitle_En, CashDlCode, ReceiptAmountInBaseCurrency, IsInitial, IsTransfer, 
                        RelatedToPartySettlement FROM RPA.vwReceiptHeader WHERE ReceiptHeaderId =@ReceiptHeaderId AND FiscalYearRef = @FiscalYearRef ORDER BY ReceiptHeaderId DESC";
            var receipts = (await con.QueryAsync<ViewModelReceipt>(sqlHeader, new { ReceiptHeaderId = id, FiscalYearRef = config?.DefaultFiscalYearsRef ?? 1 })).ToList();

            var headerIds = receipts.Select(x => x.ReceiptHeaderId).Distinct().ToList();

            var drafts = new List<ViewModelReceiptDraft>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptDraft>("SELECT * FROM RPA.vwReceiptDraft WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                drafts.AddRange(b);
            }

            var cheques = new List<ViewModelReceiptCheque>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptCheque>("SELECT * FROM RPA.vwReceiptCheque WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                cheques.AddRange(b);
            }

            var poses = new List<ViewModelReceiptPos>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptPos>("SELECT * FROM RPA.vwReceiptPos WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                poses.AddRange(b);
            }

            var draftLookup = drafts.ToLookup(x => x.ReceiptHeaderRef);
            var chequeLookup = cheques.ToLookup(x => x.ReceiptHeaderRef);
            var posLookup = poses.ToLookup(x => x.ReceiptHeaderRef);

            foreach (var dom in receipts)
            {
                dom.ReceiptDraft = draftLookup[dom.ReceiptHeaderId].ToList();
                dom.ReceiptCheque = chequeLookup[dom.ReceiptHeaderId].ToList();
                dom.ReceiptPos = posLookup[dom.ReceiptHeaderId].ToList();
            }

            return receipts;
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Filters headers by an exact DlCode match within the default fiscal year, then attaches
    /// children the same way as GetReceipt.
    /// </summary>
    public async Task<List<ViewModelReceipt>?> GetReceiptByDlCode(string dlCode)
    {
        try
        {
            var config = NornevelConfiguration.GetNornevelConfiguration();
            if (config == null) return null;

            await using var con = new System.Data.SqlClient.SqlConnection(Connection.SepiNornevel());
            if (con.State == System.Data.ConnectionState.Closed)
                await con.OpenAsync();

            var sqlHeader = @"SELECT ReceiptHeaderId, Type, DlRef, Number, Date, Guid, CurrencyRef, Description,  
                        Creator, CreatorName, CreatorName_En, CreationDate, LastModifier, LastModifierName, LastModifierName_En, LastModificationDate, Version, 
                        Discount, ReceiptAmount, TotalAmount, ItemType, CurrencyTitle, State, CreatorForm, DlTitle, DlTitle_En, DlCode, Rate, 
                        CashRef, Amount, CashTitle, CashTitle_En, AmountInBaseCurrency, AccountCode, AccountTitle, AccountTitle_En, 
                        AccountSlRef, FiscalYearRef, VoucherRef, VoucherNumber, VoucherDate, TotalAmountInBaseCurrency, DiscountRate, 
                        DiscountInBaseCurrency, CurrencyTitle_En, CashDlCode, ReceiptAmountInBaseCurrency, IsInitial, IsTransfer, 
                        RelatedToPartySettlement FROM RPA.vwReceiptHeader WHERE DlCode = @DlCode AND FiscalYearRef = @FiscalYearRef ORDER BY ReceiptHeaderId DESC";
            // dlCode is sent as a parameter, not built into the SQL text. Under the default
            // ANSI_NULLS setting, a null dlCode matches no rows, so the result is an empty list.
            var receipts = (await con.QueryAsync<ViewModelReceipt>(sqlHeader, new { DlCode = dlCode, FiscalYearRef = config?.DefaultFiscalYearsRef ?? 1 })).ToList();

            var headerIds = receipts.Select(x => x.ReceiptHeaderId).Distinct().ToList();

            var drafts = new List<ViewModelReceiptDraft>();
            // Batching works as in GetReceipt. A DlCode with more than 1000 receipts needs several
            // queries per view.
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptDraft>("SELECT * FROM RPA.vwReceiptDraft WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                drafts.AddRange(b);
            }

            var cheques = new List<ViewModelReceiptCheque>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptCheque>("SELECT * FROM RPA.vwReceiptCheque WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                cheques.AddRange(b);
            }

            var poses = new List<ViewModelReceiptPos>();
            foreach (var batch in headerIds.Chunk(1000))
            {
                var b = await con.QueryAsync<ViewModelReceiptPos>("SELECT * FROM RPA.vwReceiptPos WHERE ReceiptHeaderRef IN @Ids", new { Ids = batch });
                poses.AddRange(b);
            }

            var draftLookup = drafts.ToLookup(x => x.ReceiptHeaderRef);
            var chequeLookup = cheques.ToLookup(x => x.ReceiptHeaderRef);
            var posLookup = poses.ToLookup(x => x.ReceiptHeaderRef);

            foreach (var dat in receipts)
            {
                dat.ReceiptDraft = draftLookup[dat.ReceiptHeaderId].ToList();
                dat.ReceiptCheque = chequeLookup[dat.ReceiptHeaderId].ToList();
                dat.ReceiptPos = posLookup[dat.ReceiptHeaderId].ToList();
            }

            return receipts;
        }  catch (Exception)
        {
            // Any failure, including one in the batch queries, discards the partial results and
            // returns null.
            return null;
        }
    }

}
