using System;
using System.Data.SqlClient;
using LorviVan.ViewModels.Ixvira;
using Microsoft.Extensions.Configuration;
using LorviVan.Model.Nornevel;
using Dapper;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using LorviVan.Database;
using Microsoft.Extensions.Options;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Writes a sales-return invoice header and then its items. Result.Code is "200" with the
        /// new id in Object on commit. It is "400" when no id or number is obtained or the header
        /// insert returns a value, "405" when the customer party does not exist, and "404" when an
        /// exception is thrown.
        /// </summary>
        public Extensions.ApplicationMessages GenerateReturnInvoice(ViewModelMainInvoice item)
        {
            // This value becomes each item's Rate, cast to decimal.
            var x = 1;
            Extensions.ApplicationMessages Result = new Extensions.ApplicationMessages() { };
            try
            {
                using SqlConnection _connection = new SqlConnection(__connectionstring);
                _connection.Open();
                // The number lookup, the customer lookup, the header insert and each item insert
                // run on _connection inside _trans.
                using SqlTransaction _trans = _connection.BeginTransaction();
                ConfigNornevelConfiguration Config = NornevelConfiguration.GetNornevelConfiguration();
                // An id of zero or less is reported as code "400", with the id itself in Object.
                int Id = SettId.GetLastId("SLS.ReturnedInvoice", "ReturnedInvoiceId");
                if (Id > 0)
                {
                    var ss = "[SLS].[ReturnedInvoice]";
                    // The fiscal year and sale type defaults match the ones written to the header
                    // below, so the number is drawn for the same year and sale type the invoice is
                    // stored under.
                    var number = LorviVan.Extensions.SettId.GetNumberTrans(ss, item.FiscalYearsRef ?? Config.DefaultFiscalYearsRef, null, item.SaleTypeRef ?? Config.DefaultSaleTypeRef, "SG.Sales.InvoiceManagement.Common.InvoiceRow", _connection, _trans);
                    var ramdome = new Random();
                    // Random.Next excludes its upper bound, so a zero number becomes a value from
                    // 10000 to 999989. After this, only a negative number reaches the "NO NUMBER"
                    // branch.
                    if (number == 0)
                        number = ramdome.Next(10000, 999990);
                    if (number > 0)
                    {

                        try
                        {
                            var qquer = "SELECT * From GNR.Party Where PartyId = @PartyId";
                            // Reading on _trans lets the lookup share the open transaction. A
                            // missing party returns "405" before anything is inserted.
                            var Customer = _connection.QueryFirstOrDefault<LorviVan.Model.Nornevel.Party>(qquer, new { PartyId = item.CustomerPartyRef }, _trans);
                            if (Customer != null)
                            {
                                // Every base-currency amount copies its plain amount, and Rate is
                                // 1. A caller-supplied Number wins over the generated one. Creator
                                // and LastModifier both fall back to the configured default user.
                                var result = new ReturnedInvoice()
                                {
                                    Date = item.Date ?? DateTime.Now.Date,
                                    FiscalYearRef = item.FiscalYearsRef ?? Config.DefaultFiscalYearsRef,
                                    SaleTypeRef = item.SaleTypeRef ?? Config.DefaultSaleTypeRef,
                                    PartyAddressRef = item.PartyAddressRef,
                                    CustomerRealName = item.CustomerRealName,
                                    CustomerRealName_En = item.CustomerRealName,
                                    Addition = item.Addition,
                                    CustomerPartyRef = item.CustomerPartyRef,
                                    Price = (decimal)(item.Price),
                                    PriceInBaseCurrency = (decimal)(item.Price),
                                    Discount = item.Discount,
                                    AdditionInBaseCurrency = 0,
                                    Tax = item.Tax,
                                    TaxInBaseCurrency = item.Tax,
                                    Duty = item.Duty,
                                    NetPriceInBaseCurrency = item.NetPrice,
                                    NetPrice = item.NetPrice,
                                    Number = item.Number ?? number,
                                    CurrencyRef = Config.DefaultCurrencyRef,
                                    CreationDate = DateTime.Now,
                                    Creator = item.Creator ?? Config.DefaultUserRef,
                                    Version = 1,
                                    SLRef = Config.SLDLRef ?? 1,
                                    Rate = 1,
                                    QuotationRef = item.QuotationRef,
                                    LastModifier = item.Creator ?? Config.DefaultUserRef,
                                    LastModificationDate = DateTime.Now,
                                    DiscountInBaseCurrency = item.Discount,
                                    AdditionFactorInBaseCurrency_VatEffective = 0,
                                    AdditionFactor_VatEffective = 0,
                                    AdditionFactorInBaseCurrency_VatIneffective = 0,
                                    AdditionFactor_VatIneffective = 0,
                                    ReturnedInvoiceId = Id,
                                    DutyInBaseCurrency = item.Duty
                                };
                                // VoucherRef and ShouldControlCustomerCredit are named in the SQL
                                // but not set above, so they go in with whatever a new
                                // ReturnedInvoice holds.
                                var param = new DynamicParameters(result);
                                var sqlQuery = "INSERT INTO [SLS].[ReturnedInvoice] ([ReturnedInvoiceId] ,[QuotationRef] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[Number] ,[Date] ,[CurrencyRef] ,[SLRef] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[FiscalYearRef] ,[VoucherRef]  ,[ShouldControlCustomerCredit] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective]) VALUES (@ReturnedInvoiceId, @QuotationRef, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @Number, @Date, @CurrencyRef, @SLRef, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @FiscalYearRef, @VoucherRef,  @ShouldControlCustomerCredit,  @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective)";

                                var Insert = _connection.ExecuteScalar<string>(sqlQuery, param, _trans);
                                // A null scalar is taken as a successful insert, because a plain
                                // INSERT returns no row to read a scalar from. Any other value is
                                // treated as a failure and goes back to the caller in Object.
                                if (Insert == null)
                                {
                                    // The id is recorded only after the header insert reports
                                    // success, under the same table and column names passed to
                                    // GetLastId above.
                                    SettId.Set("SLS.ReturnedInvoice", "ReturnedInvoiceId", Id);
                                    // A null InvoiceItem throws here and is reported as code
                                    // "404", and the header is rolled back with the transaction.
                                    // An empty list commits the header alone.
                                    if (item.InvoiceItem.Count > 0)
                                    {
                                        int RowID = 1;
                                        foreach (var Item in item.InvoiceItem)
                                        {
                                            // Each item gets its own id, which is recorded only
                                            // when its insert returns null.
                                            var ItemID = LorviVan.Extensions.SettId.GetLastId("SLS.ReturnedInvoiceItem", "ReturnedInvoiceItemId", _connection, _trans);
                                            try
                                            {
                                                var _result = new ReturnedInvoiceItem()
                                                {
                                                    ReturnedInvoiceItemID = ItemID,
                                                    ReturnedInvoiceRef = Id,
                                                    RowID = RowID,
                                                    ItemRef = Item.ItemRef,
                                                    StockRef = Item.StockRef,
                                                    Quantity = Item.Quantity,
                                                    Fee = Item.Fee,
                                                    Price = Item.Price,
                                                    PriceInBaseCurrency = Item.Price,
                                                    Discount = Item.Discount ?? 0,
                                                    DiscountInBaseCurrency = Item.Discount ?? 0,
                                                    PriceInfoDiscountRate = 0,
                                                    PriceInfoPriceDiscount = 0,
                                                    PriceInfoPercentDiscount = 0,
                                                    CustomerDiscount = 0,
                                                    CustomerDiscountRate = 0,
                                                    AggregateAmountDiscountRate = 0,
                                                    AggregateAmountPriceDiscount = 0,
                                                    AggregateAmountPercentDiscount = 0,
                                                    Addition = Item.Addition,
                                                    AdditionInBaseCurrency = Item.Addition,
                                                    Tax = Item.Tax,
                                                    TaxInBaseCurrency = Item.Tax,
                                                    Duty = Item.Duty,
                                                    DutyInBaseCurrency = Item.Duty,
                                                    AdditionFactor_VatEffective = 0,
                                                    AdditionFactorInBaseCurrency_VatEffective = 0,
                                                    AdditionFactor_VatIneffective = 0,
                                                    AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                    NetPriceInBaseCurrency = Item.NetPrice,
                                                    Rate = (decimal)(x),
                                                    Description = Item.Description ?? "",
                                                    Description_En = Item.Description ?? "",
                                                };
                                                var Param = new DynamicParameters(_result);
                                                var Sql = "INSERT INTO [SLS].[ReturnedInvoiceItem] ([ReturnedInvoiceItemID] ,[ReturnedInvoiceRef] ,[RowID] ,[ItemRef],[StockRef] ,[Quantity]  ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[CustomerDiscountRate] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate],[Description],[Description_En]) VALUES (@ReturnedInvoiceItemID, @ReturnedInvoiceRef, @RowID, @ItemRef,@StockRef, @Quantity, @Fee, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @PriceInfoDiscountRate, @PriceInfoPriceDiscount, @PriceInfoPercentDiscount, @CustomerDiscount, @CustomerDiscountRate, @AggregateAmountDiscountRate, @AggregateAmountPriceDiscount, @AggregateAmountPercentDiscount, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate ,@Description , @Description_En)";

                                                var InsertItem = _connection.ExecuteScalar<string>(Sql, Param, _trans);
                                                if (InsertItem == null)
                                                {
                                                    SettId.Set("SLS.ReturnedInvoiceItem", "ReturnedInvoiceItemId", ItemID);
                                                }
                                            }
                                            catch (Exception er)
                                            {
                                                Result.ErrorMessage = er.Message;
                                                Result.Code = "404";
                                                Result.IsOk = false;
                                                Result.Object = "Application Error : Insert Failed";
                                                _trans.Rollback();
                                                return Result;
                                            }
                                            // A failing item rolls back the header and the items
                                            // written before it, and ends the call with its error.
                                            RowID++;
                                        }
                                    }
                                    _trans.Commit();
                                    Result.IsOk = true;
                                    Result.Code = "200";
                                    Result.ErrorMessage = "Success";
                                    Result.Object = Id.ToString();
                                    return Result;
                                }
                                else
                                {
                                    Result.Code = "400";
                                    Result.ErrorMessage = "Error : Insert Invoice Failed : " + Id.ToString();
                                    Result.IsOk = false;
                                    Result.Object = "Error :" + Insert;
                                    return Result;
                                }
                            }
                            else
                            {
                                Result.Code = "405";
                                Result.ErrorMessage = "Error : Result NULL";
                                Result.IsOk = false;
                                Result.Object = "Error : GNR.Party Not Found";
                                return Result;
                            }
                        }
                        catch (Exception ex)
                        {
                            // Exceptions from the lookup, the header or the item loop land here,
                            // with the exception text in Object. Execution then continues to the
                            // final return.
                            Result.ErrorMessage = "Error Can't Insert Invoice";
                            Result.IsOk = false;
                            Result.Code = "404";
                            Result.Object = ex.Message;
                        }
                    }
                    else
                    {
                        Result.Code = "400";
                        Result.ErrorMessage = "Error : NO NUMBER New";
                        Result.IsOk = false;
                        Result.Object = number;
                        return Result;
                    }

                }
                else
                {
                    Result.Code = "400";
                    Result.ErrorMessage = "Error : NO ID New";
                    Result.IsOk = false;
                    Result.Object = Id;
                    return Result;
                }
            }
            catch (Exception er)
            {
                // This catches failures in opening the connection, reading configuration, or
                // getting the id or number.
                Result.ErrorMessage = "Error Can't Insert Invoice";
                Result.IsOk = false;
                Result.Code = "404";
                Result.Object = er.Message;
            }
            return Result;
        }

        /// <summary>
        /// Writes an inventory purchase invoice and its items without a transaction, giving every
        /// statement the connection string. On success it returns the new id as text, and the
        /// caller gets that id whether or not every item was inserted. A header insert that returns
        /// a value gives "Application Error : " plus that value. An exception gives "Error Can't
        /// Insert Invoice".
        /// </summary>
        public string GeneratePurchaseInvoice(ViewModelMainInvoice item)
        {
            var Results = "Application Error : NULL";

            try
            {
                ConfigNornevelConfiguration Config = NornevelConfiguration.GetNornevelConfiguration();
                int Id = SettId.GetLastId("INV.InventoryPurchaseInvoice", "InventoryPurchaseInvoiceId");
                // Unlike the return invoice, this number is not checked for zero before use.
                var Number = GetNumberInventoryPurchaseInvoice("[INV].[InventoryPurchaseInvoice]", (item.FiscalYearsRef ?? Config.DefaultFiscalYearsRef).ToString());
                try
                {
                    // VendorDLRef takes the caller's CustomerPartyRef, so that field carries the
                    // vendor for purchases. CurrencyRate is 0 here, while return invoices use Rate
                    // 1.
                    var result = new InventoryPurchaseInvoice()
                    {

                        Date = item.Date ?? DateTime.Now.Date,
                        FiscalYearRef = item.FiscalYearsRef ?? Config.DefaultFiscalYearsRef,
                        VendorDLRef = item.CustomerPartyRef,
                        Number = Number,
                        CurrencyRef = Config.DefaultCurrencyRef,
                        CreationDate = DateTime.Now,
                        Creator = item.Creator ?? Config.DefaultUserRef,
                        Version = 1,
                        LastModifier = item.Creator ?? Config.DefaultUserRef,
                        LastModificationDate = DateTime.Now,
                        Type = 1,
                        CostCenterRef = null!,
                        AccountingVoucherRef = null!,
                        AssetAcquisitionPurchaseSLRef = null!,
                        SLAccountRef = null!,
                        CurrencyRate = 0,
                        InventoryPurchaseInvoiceID = Id,
                        TotalDuty = item.Duty,
                        TotalInsuranceAmount = null,
                        TotalNetPrice = item.NetPrice,
                        TotalPrice = item.Price,
                        TotalTransportPrice = 0,
                        TotalPriceInBaseCurrency = item.Price,
                        TotalWithHoldingTaxAmount = null,
                        TotalNetPriceInBaseCurrency = item.NetPrice,
                        TotalTax = item.Tax,
                    };
                    var param = new DynamicParameters(result);
                    // InvoiceNumber and PaymentHeaderRef are named in the SQL but not set above,
                    // so they take the values a new InventoryPurchaseInvoice holds.
                    var sqlQuery = "INSERT INTO [INV].[InventoryPurchaseInvoice] ([InventoryPurchaseInvoiceID] ,[VendorDLRef] ,[Number] ,[InvoiceNumber] ,[Date] ,[CurrencyRef] ,[CurrencyRate] ,[TotalPrice] ,[TotalPriceInBaseCurrency] ,[TotalTax] ,[TotalDuty] ,[TotalTransportPrice] ,[TotalNetPrice] ,[TotalNetPriceInBaseCurrency] ,[TotalWithHoldingTaxAmount] ,[TotalInsuranceAmount] ,[FiscalYearRef] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[Version] ,[PaymentHeaderRef] ,[Type] ,[AccountingVoucherRef] ,[SLAccountRef] ,[CostCenterRef] ,[AssetAcquisitionPurchaseSLRef]) VALUES (@InventoryPurchaseInvoiceID, @VendorDLRef, @Number, @InvoiceNumber, @Date, @CurrencyRef, @CurrencyRate, @TotalPrice, @TotalPriceInBaseCurrency, @TotalTax, @TotalDuty, @TotalTransportPrice, @TotalNetPrice, @TotalNetPriceInBaseCurrency, @TotalWithHoldingTaxAmount, @TotalInsuranceAmount, @FiscalYearRef, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @Version, @PaymentHeaderRef, @Type, @AccountingVoucherRef, @SLAccountRef, @CostCenterRef, @AssetAcquisitionPurchaseSLRef)";
                    var Insert = DapperEntities.ExecuteReturnScalar<string>(sqlQuery, __connectionstring, param);

                    if (Insert == null)
                    {
                        SettId.Set("INV.InventoryPurchaseInvoice", "InventoryPurchaseInvoiceId", Id);
                        // A null InvoiceItem throws here and the method returns "Error Can't
                        // Insert Invoice". By then the header has already been inserted and its id
                        // recorded.
                        if (item.InvoiceItem.Count > 0)
                        {
                            int RowID = 1;
                            foreach (var Item in item.InvoiceItem)
                            {
                                var ItemID = SettId.GetLastId("INV.InventoryPurchaseInvoiceItem", "InventoryPurchaseInvoiceItemId");
                                try
                                {
                                    var _result = new InventoryPurchaseInvoiceItem()
                                    {
                                        InventoryPurchaseInvoiceItemID = ItemID,
                                        InventoryPurchaseInvoiceRef = Id,
                                        RowNumber = RowID,
                                        ItemRef = Item.ItemRef,
                                        Addition = Item.Addition,
                                        AdditionInBaseCurrency = Item.Addition,
                                        CurrencyRate = 0,
                                        WithHoldingTaxAmountInBaseCurrency = null,
                                        WithHoldingTaxAmount = null,
                                        Version = 1,
                                        TransportTaxInBaseCurrency = null,
                                        TransportTax = null,
                                        TransportPriceInBaseCurrency = null,
                                        TransportPrice = null,
                                        TransportDutyInBaseCurrency = null,
                                        TransportDuty = null,
                                        TransportDescription = Item.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"),
                                        TaxInBaseCurrency = Item.Tax,
                                        Tax = Item.Tax,
                                        Quantity = Item.Quantity,
                                        Fee = Item.Fee,
                                        Price = Item.Price,
                                        Description = Item.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"),
                                        Description_En = Item.Description?.Replace("\r\n", "<br>").Replace("\n", "<br>"),
                                        Discount = Item.Discount,
                                        Duty = Item.Duty,
                                        DiscountInBaseCurrentcy = Item.Discount,
                                        DutyInBaseCurrency = Item.Duty,
                                        InsuranceAmount = null,
                                        FeeInBaseCurrency = Item.Fee,
                                        RemainingQuantity = 0,
                                        RemainingSecondaryQuantity = null,
                                        SecondaryQuantity = null,
                                        NetPrice = Item.NetPrice,
                                        NetPriceInBaseCurrency = Item.NetPrice,
                                        PriceInBaseCurrency = Item.Price,
                                        InsuranceAmountInBaseCurrency = null
                                    };
                                    var Param = new DynamicParameters(_result);
                                    // CostServiceAccountSLRef and TracingRef are not set above, so
                                    // they take the values a new InventoryPurchaseInvoiceItem
                                    // holds.
                                    var Sql = "INSERT INTO [INV].[InventoryPurchaseInvoiceItem] ([InventoryPurchaseInvoiceItemID] ,[InventoryPurchaseInvoiceRef] ,[RowNumber] ,[ItemRef] ,[Quantity] ,[SecondaryQuantity] ,[RemainingQuantity] ,[RemainingSecondaryQuantity] ,[CurrencyRate] ,[Fee] ,[FeeInBaseCurrency] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrentcy] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[TransportPrice] ,[TransportTax] ,[TransportDuty] ,[TransportDescription] ,[NetPriceInBaseCurrency] ,[Description] ,[Description_En] ,[Version] ,[CostServiceAccountSLRef] ,[InsuranceAmount] ,[InsuranceAmountInBaseCurrency] ,[WithHoldingTaxAmount] ,[WithHoldingTaxAmountInBaseCurrency] ,[TracingRef]) VALUES (@InventoryPurchaseInvoiceItemID, @InventoryPurchaseInvoiceRef, @RowNumber, @ItemRef, @Quantity, @SecondaryQuantity, @RemainingQuantity, @RemainingSecondaryQuantity, @CurrencyRate, @Fee, @FeeInBaseCurrency, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrentcy, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @TransportPrice, @TransportTax, @TransportDuty, @TransportDescription, @NetPriceInBaseCurrency, @Description, @Description_En, @Version, @CostServiceAccountSLRef, @InsuranceAmount, @InsuranceAmountInBaseCurrency, @WithHoldingTaxAmount, @WithHoldingTaxAmountInBaseCurrency, @TracingRef)";

                                    var InsertItem = DapperEntities.ExecuteReturnScalar<string>(Sql, __connectionstring, Param);
                                    // The item id is recorded only when the insert returns null.
                                    // Otherwise the row with this id is deleted. The catch below
                                    // deletes the same id as well.
                                    if (InsertItem == null)
                                    {
                                        SettId.Set("INV.InventoryPurchaseInvoiceItem", "InventoryPurchaseInvoiceItemId", ItemID);
                                    }
                                    else
                                    {
                                        var DeleteItem = "DELETE FROM [INV].[InventoryPurchaseInvoiceItem] WHERE [InventoryPurchaseInvoiceItemID] = @Id";
                                        DapperEntities.ExecuteWitoutReturn(DeleteItem, __connectionstring, new DynamicParameters(new { Id = ItemID }));
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Results = ex.Message;
                                    var DeleteItem = "DELETE FROM [INV].[InventoryPurchaseInvoiceItem] WHERE [InventoryPurchaseInvoiceItemID] = @Id";
                                    DapperEntities.ExecuteWitoutReturn(DeleteItem, __connectionstring, new DynamicParameters(new { Id = ItemID }));
                                }
                                RowID++;
                            }
                        }
                        // The id is returned even if some items failed. Item error text is not
                        // passed back.
                        return Id.ToString();
                    }
                    else
                    {
                        return "Application Error : " + Insert;
                    }
                }
                catch (Exception ex)
                {
                    Results = "Error Can't Insert Invoice";
                    return Results;
                }

            }
            catch (Exception er)
            {
                Results = "Error Can't Insert Invoice";
            }
            return Results;
        }
    }
}
