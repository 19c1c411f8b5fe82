/*
 * Writes sales invoice line items into SLS.InvoiceItem, checks stock on hand in
 * INV.ItemStockSummary, and lists a customer's invoices together with their items. Both insert
 * paths take a new InvoiceItemID from SettId.GetLastId before inserting, and pass that same ID to
 * SettId.Set only after the insert succeeds, so the two calls bracket each row. Both insert paths
 * and the stock check first read the Nornevel configuration, whose DefaultStockRef and
 * DefaultFiscalYearsRef fill values the caller does not give. The insert and stock methods catch
 * their own exceptions and report failure as a string or false, while the customer listing
 * rethrows.
 */
using Dapper;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;

namespace LorviVan.Repository.Nornevel.SLS
{
    /// <summary>
    /// Repository for line items of sales invoices in the accounting database, plus a stock check
    /// and a per-customer listing. Every query uses the connection string from
    /// Connection.SepiNornevel().
    /// </summary>
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Instance connection built from the static string below. Static fields are set before
        /// instance initializers run, so the string is ready even though it is declared later. Two
        /// methods declare locals named sql that hide this field.
        /// </summary>
        SqlConnection sql = new SqlConnection(__connectionstring);
        /// <summary>
        /// Read once, when the type's static fields are initialized. Every query here uses this
        /// value or a fresh call to the same Connection.SepiNornevel().
        /// </summary>
        static string __connectionstring = LorviVan.Database.Connection.SepiNornevel();


        /// <summary>
        /// Inserts one line item whose item is looked up by Code in INV.Item. The found ItemID
        /// becomes ItemRef, and the item's Type decides StockRef. On success it returns the new
        /// InvoiceItemID as a string, otherwise an error string. When no item matches the code,
        /// nothing is inserted and the initial "Application Error : NULL" is returned.
        /// </summary>
        public async Task<string> GenerateInvoiceItemByCode(ViewModels.Ixvira.ViewModelMainInvoiceItem invoiceItem)
        {
            // Stays at 1 and is written to Rate; nothing in this method changes it.
            int rowId = 1;
            string Result = "Application Error : NULL";
            try
            {
                // Loaded before any ID is taken; if loading throws, the outermost catch handles
                // it.
                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration setting = NornevelConfiguration.GetNornevelConfiguration();
                try
                {
                    // Taken before the item lookup, so a missing item or a failed insert leaves
                    // this ID unused. It is recorded through SettId.Set only when the insert
                    // succeeds.
                    int _newInvoiceItemID = SettId.GetLastId("SLS.InvoiceItem", "InvoiceItemId");
                    try
                    {
                        SqlConnection conn2 = new SqlConnection(Database.Connection.SepiNornevel());
                        string sql = "SELECT * FROM [INV].[Item] Where Code = @Code";
                        // Returns null when no row has this code, which skips the insert entirely.
                        // If several rows share the code, the first one returned is used.
                        var dataf = conn2.QueryFirstOrDefault<Model.Nornevel.Item>(sql, new { Code = invoiceItem.InvoiceItem.Code });
                        if (dataf != null)
                        {
                            // Price, Discount, Duty and Addition are copied unchanged into their
                            // base-currency columns. NetPriceInBaseCurrency comes from its own
                            // input field. All discount and addition factors start at zero.
                            Model.Nornevel.InvoiceItem dat = new Model.Nornevel.InvoiceItem
                            {
                                InvoiceItemID = _newInvoiceItemID,
                                RowID = invoiceItem.InvoiceItem.RowID,
                                Tax = invoiceItem.InvoiceItem.Tax,
                                Duty = invoiceItem.InvoiceItem.Duty,
                                DutyInBaseCurrency = invoiceItem.InvoiceItem.Duty,
                                NetPrice = invoiceItem.InvoiceItem.NetPrice,
                                AdditionFactorInBaseCurrency_VatEffective = 0,
                                AdditionFactorInBaseCurrency_VatIneffective = 0,
                                AdditionFactor_VatEffective = 0,
                                AdditionFactor_VatIneffective = 0,
                                Addition = invoiceItem.InvoiceItem.Addition,
                                AdditionInBaseCurrency = invoiceItem.InvoiceItem.Addition,
                                AggregateAmountDiscountRate = 0,
                                AggregateAmountPercentDiscount = 0,
                                AggregateAmountPriceDiscount = 0,
                            };
                            dat.CustomerDiscount = 0;
                            dat.CustomerDiscountRate = 0;
                            // CRLF is replaced before a lone LF so each line break becomes a
                            // single <br>: "a\r\nb\nc" gives "a<br>b<br>c". A null description
                            // gives "". The same text fills Description_En.
                            dat.Description = invoiceItem.InvoiceItem.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>") ?? "";
                            dat.Description_En = invoiceItem.InvoiceItem.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>") ?? "";
                            dat.Discount = invoiceItem.InvoiceItem.Discount;
                            dat.DiscountInBaseCurrency = invoiceItem.InvoiceItem.Discount;
                            dat.Fee = invoiceItem.InvoiceItem.Fee;
                            dat.InvoiceRef = invoiceItem.InvoiceItem.InvoiceRef;
                            dat.ItemRef = dataf.ItemID;
                            dat.NetPriceInBaseCurrency = invoiceItem.InvoiceItem.NetPriceInBaseCurrency;
                            dat.Price = invoiceItem.InvoiceItem.Price;
                            dat.PriceInBaseCurrency = invoiceItem.InvoiceItem.Price;
                            dat.PriceInfoDiscountRate = 0;
                            dat.PriceInfoPercentDiscount = 0;
                            dat.PriceInfoPriceDiscount = 0;
                            dat.Quantity = invoiceItem.InvoiceItem.Quantity;
                            dat.Rate = rowId;
                            dat.BankFeeForCurrencySaleInBaseCurrency = 0;
                            // Tax is taken from the input, but its base-currency column is written
                            // as zero.
                            dat.TaxInBaseCurrency = 0;

                            dat.BankFeeForCurrencySale = 0;

                            // The InvoiceItem object supplies the named parameters for the insert;
                            // StockRef is then added by name in the branch below.
                            DynamicParameters parametersDetails = new DynamicParameters(dat);

                            if (dataf != null)
                            {
                                // Items of Type 2 get a null StockRef. Any other type uses the
                                // caller's StockRef, or the configured DefaultStockRef when the
                                // caller left it null. For example, Type 1 with a null StockRef
                                // and DefaultStockRef 3 stores 3.
                                if (dataf.Type == 2)
                                {
                                    parametersDetails.Add("StockRef", null);
                                }
                                else
                                {
                                    if (invoiceItem.InvoiceItem.StockRef != null)
                                    {
                                        int? stockrefItem = invoiceItem.InvoiceItem.StockRef;
                                        parametersDetails.Add("StockRef", stockrefItem);
                                    }
                                    else
                                    {
                                        parametersDetails.Add("StockRef", setting.DefaultStockRef);
                                    }
                                }
                            }

                            string queryDetails = @"INSERT INTO [SLS].[InvoiceItem]
                                        ([InvoiceItemID]
                                        ,[InvoiceRef]
                                        ,[RowID]
                                        ,[ItemRef]
                                        ,[TracingRef]
                                        ,[StockRef]
                                        ,[Quantity]
                                        ,[Fee]
                                        ,[Price]
                                        ,[PriceInBaseCurrency]
                                        ,[Discount]
                                        ,[DiscountInBaseCurrency]
                                        ,[PriceInfoDiscountRate]
                                        ,[PriceInfoPriceDiscount]
                                        ,[PriceInfoPercentDiscount]
                                        ,[CustomerDiscount]
                                        ,[CustomerDiscountRate]
                                        ,[AggregateAmountDiscountRate]
                                        ,[AggregateAmountPriceDiscount]
                                        ,[AggregateAmountPercentDiscount]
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
                                        ,[Description]
                                        ,[Description_En]
                                        ,[BankFeeForCurrencySale]
                                        ,[BankFeeForCurrencySaleInBaseCurrency]) 
                                        VALUES 
                                        (@InvoiceItemID
                                        ,@InvoiceRef
                                        ,@RowID
                                        ,@ItemRef
                                        ,@TracingRef
                                        ,@StockRef
                                        ,@Quantity
                                        ,@Fee
                                        ,@Price
                                        ,@PriceInBaseCurrency
                                        ,@Discount
                                        ,@DiscountInBaseCurrency
                                        ,@PriceInfoDiscountRate
                                        ,@PriceInfoPriceDiscount
                                        ,@PriceInfoPercentDiscount
                                        ,@CustomerDiscount
                                        ,@CustomerDiscountRate
                                        ,@AggregateAmountDiscountRate
                                        ,@AggregateAmountPriceDiscount
                                        ,@AggregateAmountPercentDiscount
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
                                        ,@Description
                                        ,@Description_En
                                        ,@BankFeeForCurrencySale
                                        ,@BankFeeForCurrencySaleInBaseCurrency)";

                            // The scalar result is read as text. A null result is treated as
                            // success; any other value is returned inside an error message.
                            var resultdetails = await DapperEntities.ExecuteReturnScalarQuery<string>(queryDetails, __connectionstring, parametersDetails);

                            Result = resultdetails;
                            if (Result == null)
                            {

                                SettId.Set("SLS.InvoiceItem", "InvoiceItemId", _newInvoiceItemID);
                                return _newInvoiceItemID.ToString();
                            }
                            else
                            {
                                return "Application Error : Insert InvoiceItem : " + Result;
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        string query2 = "DELETE FROM [SLS].[InvoiceItem] WHERE [InvoiceId] = '" + _newInvoiceItemID.ToString() + "'";
                        LorviVan.Database.DapperEntities.ExecuteWitoutReturn(query2, __connectionstring, null);
                        // Any failure after the ID was taken ends here, and the returned text
                        // carries the exception's message.
                        Result = "Application Error : Insert InvoiceItem : " + ex.Message;
                    }
                }
                catch (Exception ex)
                {
                    // Reached when obtaining the new ID throws; the returned text gives no detail.
                    Result = "Error Can't Insert Invoice";
                }
            }
            catch (Exception ex)
            {
                // Reached when loading the Nornevel configuration fails.
                Result = "Error Can't Insert Invoice";
            }
            // Only failure paths and the no-matching-item case get here, since both insert
            // outcomes return earlier.
            return Result;
        }




        /// <summary>
        /// Inserts each entry of the list as its own row, with a fresh InvoiceItemID and a RowID
        /// counting up from 1. StockRef always comes from the configured DefaultStockRef, and
        /// ItemRef is taken from the entry without any lookup. The returned string reflects only
        /// the last entry: for three entries where the second fails and the third succeeds, the
        /// result is "Success Insert InvoiceItem". An empty list returns "Application Error :
        /// NULL".
        /// </summary>
        public string GenerateInvoiceItemListByInvoiceRef(ViewModels.Ixvira.ViewModelMainInvoiceItemList item)
        {
            string Result = "Application Error : NULL";
            try
            {
                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration setting = NornevelConfiguration.GetNornevelConfiguration();
                try
                {
                    // A null list throws here; the catch below turns that into the generic error
                    // string.
                    if (item.InvoiceItem.Count > 0)
                    {
                        int rowId = 1;
                        foreach (var x in item.InvoiceItem)
                        {
                            // Taken per entry, so each row gets its own ID, and each successful
                            // row advances the stored value through SettId.Set.
                            int _newInvoiceItemID = SettId.GetLastId("SLS.InvoiceItem", "InvoiceItemId");
                            try
                            {
                                // Several columns share one parameter: @Price, @Discount, @Tax and
                                // @Duty each fill both the value and its base-currency column, and
                                // @NetPrice goes into NetPriceInBaseCurrency. All other columns
                                // are fixed literals, including Rate '1', zeroed discounts and
                                // factors, and one fixed text for both description columns.
                                string query = "INSERT INTO [SLS].[InvoiceItem] " +
                                "([InvoiceItemID] " +
                                ",[InvoiceRef] " +
                                ",[RowID] " +
                                ",[ItemRef] " +
                                ",[TracingRef] " +
                                ",[StockRef] " +
                                ",[Quantity] " +
                                ",[SecondaryQuantity] " +
                                ",[Fee] " +
                                ",[Price] " +
                                ",[PriceInBaseCurrency] " +
                                ",[Discount] " +
                                ",[DiscountInBaseCurrency] " +
                                ",[PriceInfoDiscountRate] " +
                                ",[CustomerDiscountRate] " +
                                ",[Addition] " +
                                ",[AdditionInBaseCurrency] " +
                                ",[Tax] " +
                                ",[TaxInBaseCurrency] " +
                                ",[Duty] " +
                                ",[DutyInBaseCurrency] " +
                                ",[NetPriceInBaseCurrency] " +
                                ",[Rate] " +
                                ",[QuotationItemRef] " +
                                ",[Description] " +
                                ",[Description_En] " +
                                ",[DiscountInvoiceItemRef] " +
                                ",[PriceInfoPriceDiscount] " +
                                ",[PriceInfoPercentDiscount] " +
                                ",[CustomerDiscount] " +
                                ",[ProductPackRef] " +
                                ",[ProductPackQuantity] " +
                                ",[AggregateAmountDiscountRate] " +
                                ",[AggregateAmountPriceDiscount] " +
                                ",[AggregateAmountPercentDiscount] " +
                                ",[AdditionFactor_VatEffective] " +
                                ",[AdditionFactorInBaseCurrency_VatEffective] " +
                                ",[AdditionFactor_VatIneffective] " +
                                ",[AdditionFactorInBaseCurrency_VatIneffective] " +
                                ",[OrderItemRef] " +
                                ",[DiscountItemGroupRef]) " +
                                "VALUES " +
                                "(@InvoiceItemID " +
                                ",@InvoiceRef " +
                                ",@RowID " +
                                ",@ItemRef " +
                                ",NULL " +
                                ",@StockRef " +
                                ",@Quantity " +
                                ",NULL " +
                                ",@Fee " +
                                ",@Price " +
                                ",@Price " +
                                ",@Discount " +
                                ",@Discount " +
                                ", '0', '0', '0', '0'" +
                                ",@Tax " +
                                ",@Tax " +
                                ",@Duty " +
                                ",@Duty " +
                                ",@NetPrice " +
                                ", '1', NULL, 'ثبت شده توسط نرم افزار', 'ثبت شده توسط نرم افزار', NULL " +
                                ", '0', '0', '0', NULL, '0', '0', '0', '0', '0', '0', '0', '0', NULL, NULL)";
                                // These twelve values are the only ones drawn from the entry or
                                // the settings. RowID is the loop counter, not a field of the
                                // entry.
                                DynamicParameters parametersItem = new DynamicParameters(new
                                {
                                    InvoiceItemID = _newInvoiceItemID,
                                    InvoiceRef = x.InvoiceRef,
                                    RowID = rowId,
                                    ItemRef = x.ItemRef,
                                    StockRef = setting.DefaultStockRef,
                                    Quantity = x.Quantity,
                                    Fee = x.Fee,
                                    Price = x.Price,
                                    Discount = x.Discount,
                                    Tax = x.Tax,
                                    Duty = x.Duty,
                                    NetPrice = x.NetPrice
                                });
                                // If this throws, SettId.Set is skipped, so the ID of a failed row
                                // is not recorded.
                                DapperEntities.ExecuteWitoutReturn(query, __connectionstring, parametersItem);
                                SettId.Set("SLS.InvoiceItem", "InvoiceItemId", _newInvoiceItemID);
                                // Overwritten on every pass, so the final value depends only on
                                // the last entry.
                                Result = "Success Insert InvoiceItem";
                            }
                            catch (Exception ex)
                            {
                                string query2 = "DELETE FROM [SLS].[InvoiceItem] WHERE [InvoiceId] = '" + _newInvoiceItemID.ToString() + "'";
                                LorviVan.Database.DapperEntities.ExecuteWitoutReturn(query2, __connectionstring, null);
                                // The exception's detail is dropped, and the loop goes on with the
                                // next entry.
                                Result = "Error Can't Insert Invoice";
                            }
                            // Incremented after the try/catch, so a failed entry still uses up its
                            // RowID: if entry 2 fails, entry 3 is stored with RowID 3.
                            rowId++;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Result = "Error Can't Insert Invoice";
                }
            }
            catch (Exception ex)
            {
                Result = "Error Can't Insert Invoice";
            }
            return Result;
        }



        /// <summary>
        /// Returns true only when the stock summary for this item and stock, in the configured
        /// default fiscal year, holds strictly more than the requested quantity. With 5 in stock, a
        /// request for 4 gives true and a request for 5 gives false. A missing summary row, a null
        /// configuration or any exception also gives false, so the caller cannot tell these cases
        /// apart.
        /// </summary>
        public async Task<bool> CheckItemQuantity(int itemRef, int stockRef, int? trackingRef, decimal quantity)
        {
            try
            {
                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration setting = NornevelConfiguration.GetNornevelConfiguration();
                if (setting != null)
                {
                    // The connection is passed to Dapper closed, so Dapper opens it and closes it
                    // around the single query.
                    SqlConnection myCon = new SqlConnection(__connectionstring);
                    // With a tracing reference, the row must also match TracingRef. Without one,
                    // no TracingRef filter applies, and the first matching row returned is used
                    // whatever its TracingRef.
                    if (trackingRef != null)
                    {
                        string q = "SELECT StockRef, ItemRef, Quantity, UnitRef, TracingRef, FiscalYearRef FROM INV.ItemStockSummary WHERE StockRef = @StockRef AND ItemRef = @ItemRef AND FiscalYearRef = @FiscalYearRef AND TracingRef = @TracingRef";
                        var dtt = await myCon.QueryFirstOrDefaultAsync<ViewModels.Ixvira.ViewModelItemSummary>(q, new { StockRef = stockRef, ItemRef = itemRef, FiscalYearRef = setting.DefaultFiscalYearsRef, TracingRef = trackingRef });
                        var dtList = dtt;
                        if (dtList != null)
                        {
                            // The comparison is strict, so an equal quantity counts as not enough.
                            if (dtList.Quantity > quantity)
                            { return true; }
                            else { return false; }
                        }
                        else { return false; }
                    }
                    else
                    {
                        string q = "SELECT StockRef, ItemRef, Quantity, UnitRef, TracingRef, FiscalYearRef FROM INV.ItemStockSummary WHERE StockRef = @StockRef AND ItemRef = @ItemRef AND FiscalYearRef = @FiscalYearRef";
                        var dt = await myCon.QueryFirstOrDefaultAsync<ViewModels.Ixvira.ViewModelItemSummary>(q, new { StockRef = stockRef, ItemRef = itemRef, FiscalYearRef = setting.DefaultFiscalYearsRef });
                        var dtList = dt;
                        if (dtList != null)
                        {
                            if (dtList.Quantity > quantity)
                            { return true; }
                            else { return false; }
                        }
                        else { return false; }
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }


        /// <summary>
        /// Returns the invoices of the customer whose ACC.DL code equals id, highest InvoiceId
        /// first, each filled with its line items ordered by RowID. One extra query runs per
        /// invoice. If no invoice matches, an empty list is returned. On failure it throws an
        /// Exception whose message is "Application Error : " followed by the original message.
        /// </summary>
        public async Task<List<ViewModels.Nornevel.ViewModelInvoice>> GetInvoiceInvoiceItemByCustomerCode(object id)
        {
            // Local connection that hides the field. Dapper opens and closes it around each query,
            // so the per-invoice queries run one after another.
            SqlConnection sql = new SqlConnection(__connectionstring);
            List<ViewModels.Nornevel.ViewModelInvoice> List = new List<ViewModels.Nornevel.ViewModelInvoice>();
            try
            {
                // The joins from DL to Party (through DLRef) and from Party to Invoice (through
                // CustomerPartyRef) turn a customer code into its invoices. A null id is sent as
                // an empty code. TOP (100) PERCENT keeps every row.
                var dataSLS_Invoice = await sql.QueryAsync<ViewModels.Nornevel.ViewModelInvoice>("SELECT TOP (100) PERCENT SLS.Invoice.InvoiceId, SLS.Invoice.CustomerPartyRef, SLS.Invoice.SaleTypeRef, SLS.Invoice.PartyAddressRef, SLS.Invoice.Number, SLS.Invoice.Date, SLS.Invoice.Price, SLS.Invoice.Discount, SLS.Invoice.Addition, SLS.Invoice.Tax, SLS.Invoice.Duty, SLS.Invoice.FiscalYearRef, SLS.Invoice.CustomerRealName, SLS.Invoice.NetPrice, ACC.DL.Code FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef INNER JOIN SLS.Invoice ON GNR.Party.PartyId = SLS.Invoice.CustomerPartyRef WHERE (ACC.DL.Code = @Code) ORDER BY SLS.Invoice.InvoiceId DESC", new { Code = id?.ToString() ?? "" });
                var dtSLS_Invoice = dataSLS_Invoice;
                var dtListSLS_Invoice = dtSLS_Invoice.ToList();
                if (dtListSLS_Invoice.Any())
                {

                    foreach (var item in dtListSLS_Invoice)
                    {
                        ViewModels.Nornevel.ViewModelInvoice _Invoice = new ViewModels.Nornevel.ViewModelInvoice();
                        // The new instance is replaced at once by the queried row, so the row
                        // itself is what gets filled and added.
                        _Invoice = item;
                        // Because of the inner joins to INV.Item and INV.Stock, a line whose
                        // ItemRef or StockRef has no match is left out. That includes lines stored
                        // with a null StockRef, such as Type 2 items saved by
                        // GenerateInvoiceItemByCode.
                        var dataInvoice_Item = await sql.QueryAsync<ViewModels.Nornevel.ViewModelInvoiceItems>("SELECT TOP (100) PERCENT SLS.InvoiceItem.InvoiceItemID, SLS.InvoiceItem.RowID, SLS.InvoiceItem.ItemRef, INV.Item.Code AS ItemCode, INV.Item.Title AS ItemTitle, SLS.InvoiceItem.StockRef, INV.Stock.Code AS StockCode, INV.Stock.Title AS StockTitle, SLS.InvoiceItem.Quantity, SLS.InvoiceItem.Fee, SLS.InvoiceItem.Price, SLS.InvoiceItem.Discount, SLS.InvoiceItem.Addition, SLS.InvoiceItem.Tax, SLS.InvoiceItem.Duty, SLS.InvoiceItem.Description, SLS.InvoiceItem.NetPrice, SLS.InvoiceItem.InvoiceRef FROM SLS.InvoiceItem INNER JOIN INV.Item ON SLS.InvoiceItem.ItemRef = INV.Item.ItemID INNER JOIN INV.Stock ON SLS.InvoiceItem.StockRef = INV.Stock.StockID WHERE (SLS.InvoiceItem.InvoiceRef = @InvoiceRef) ORDER BY SLS.InvoiceItem.RowID", new { InvoiceRef = item.InvoiceId });
                        var dtInvoice_Item = dataInvoice_Item;
                        var dtListInvoice_Item = dtInvoice_Item.ToList();
                        // When an invoice has no matching lines, InvoiceItem keeps whatever the
                        // row already held, and the invoice is still added to the list.
                        if (dtListInvoice_Item.Any())
                        {

                            _Invoice.InvoiceItem = dtListInvoice_Item;
                        }
                        List.Add(_Invoice);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Application Error : " + ex.Message);
            }
            return List;
        }
    }
}
