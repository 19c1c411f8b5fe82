/*
 * Creates one sales quotation, with its note and item rows, from a request view model, running
 * every statement on one SQL connection and one transaction. The customer is resolved from a DL
 * code. Ids and the quotation number come from SettId calls. The header is inserted, then an
 * FMK.ExtraData note row is linked to it by EntityTypeName and EntityRef. Each item row is then
 * validated, matched against INV.Item and inserted. A missing party, a missing item, an invalid
 * row or an empty item list rolls back and returns an error text. Success commits and returns the
 * new id and number joined by "&".
 */
using System.Data.SqlClient;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using Dapper;
using Serilog;
using Microsoft.Extensions.Configuration;


namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {

        #region Generate Quotation By Item Code
        /// <summary>
        /// Always returns a string, because the outermost catch takes every exception. On success
        /// the text is "QuotationId&amp;Number". Otherwise it starts with "Application Error" or
        /// "Error Can't Insert Quotation", so callers must inspect the text rather than wait for an
        /// exception.
        /// </summary>
        public string GenerateQuotationByItemCode(ViewModelMainQuotation item)
        {
            string Response = "Application Error NULL";
            try
            {
                // Every query and SettId call below runs on this connection and the transaction
                // begun next. The header, the note and all item rows are therefore committed or
                // rolled back together.
                var cnn = new SqlConnection(
                __connectionstring);
                cnn.Open();
                SqlTransaction transaction = cnn.BeginTransaction();

                // Supplies the defaults used when the request leaves SaleTypeRef, FiscalYearRef or
                // Creator null. Item rows also fall back to its DefaultStockRef.
                var obj_nornevel_config =NornevelConfiguration.GetNornevelConfiguration();

                // The quotation id is reserved here inside the transaction, and written back
                // through SettId.Set after the header and note inserts have run.
                int newid = SettId.GetNextIdAndUpdateTrans("SLS.Quotation", cnn, transaction);
                // The number is looked up per fiscal year and sale type, using the same
                // request-or-default fallbacks as the header. The number therefore belongs to the
                // same fiscal year and sale type the quotation is saved under. For example, a null
                // FiscalYearRef uses DefaultFiscalYearsRef both here and in the header.
                int Number = SettId.GetNumberTrans("[SLS].[Quotation]", item.FiscalYearRef ?? obj_nornevel_config.DefaultFiscalYearsRef, null,  item.SaleTypeRef ?? obj_nornevel_config.DefaultSaleTypeRef, "SG.Sales.InvoiceManagement.Common.QuotationRow", cnn, transaction);
                Random rnd = new Random();
                // When the lookup yields 0, a random number from 10000 to 999989 is used, since
                // Random.Next excludes its upper bound. It only reaches the database when the
                // request carries no Number of its own, because item.Number takes precedence.
                if (Number == 0)
                {
                    Number = rnd.Next(10000, 999990);
                }

                try
                {
                    // CustomerPartyCode is matched against ACC.DL.Code and joined to GNR.Party
                    // through DLRef, so it is a DL code, not a party id. QueryFirstOrDefault keeps
                    // the first match; no match gives null and leads to the "Party Not Found"
                    // rollback.
                    ViewModelParty? PartyInfo = cnn.QueryFirstOrDefault<ViewModelParty>("SELECT GNR.Party.PartyId, GNR.Party.Name, GNR.Party.LastName FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE ACC.DL.Code  = @Code", new { Code = item.CustomerPartyCode }, transaction: transaction);
                    if (PartyInfo != null)
                    {
                        // The base-currency fields copy the plain amounts and Rate is 1, with
                        // CurrencyRef always the configured default currency. ExpirationDate
                        // equals Date with its time part dropped. Price and NetPriceInBaseCurrency
                        // become 0 when null, while Tax, Discount, Addition and Duty are passed
                        // through as given.
                        LorviVan.Model.Nornevel.Quotation item_model = new Model.Nornevel.Quotation
                        {
                            QuotationId = newid,
                            SaleTypeRef = item.SaleTypeRef ?? obj_nornevel_config.DefaultSaleTypeRef,
                            Addition = item.Addition,
                            AdditionInBaseCurrency = item.Addition,
                            Closed = false,
                            CreationDate = DateTime.Now,
                            Creator = item.Creator ?? obj_nornevel_config.DefaultUserRef,
                            CurrencyRef = obj_nornevel_config.DefaultCurrencyRef,
                            CustomerPartyRef = PartyInfo.PartyId,
                            Date = item.Date.Date,
                            DeliveryLocationRef = 1,
                            Discount = item.Discount,
                            DiscountInBaseCurrency = item.Discount,
                            Duty = item.Duty,
                            DutyInBaseCurrency = item.Duty,
                            ExpirationDate = item.Date.Date,
                            FiscalYearRef = item.FiscalYearRef ?? obj_nornevel_config.DefaultFiscalYearsRef,
                            LastModificationDate = DateTime.Now,
                            LastModifier = item.Creator ?? obj_nornevel_config.DefaultUserRef,
                            NetPrice = item.NetPrice,
                            NetPriceInBaseCurrency = item.NetPrice ?? 0,
                            Number = item.Number ?? Number,
                            PartyAddressRef = item.PartyAddressRef,
                            PaymentRef = null,
                            Price = item.Price ?? 0,
                            PriceInBaseCurrency = item.Price ?? 0,
                            CustomerRealName = PartyInfo.Name + " " + PartyInfo.LastName,
                            CustomerRealName_En = PartyInfo.Name + " " + PartyInfo.LastName,
                            Rate = 1,
                            ReceiptRef = null,
                            Tax = item.Tax,
                            TaxInBaseCurrency = item.Tax,
                            Version = 1,
                            AdditionFactorInBaseCurrency_VatEffective = 0,
                            AdditionFactorInBaseCurrency_VatIneffective = 0,
                            AdditionFactor_VatEffective = 0,
                            AdditionFactor_VatIneffective = 0,
                            Description = item.Description,
                        };
                        // Parameter values are read from the Quotation model's properties by name,
                        // so each @name in the INSERT must match one of them.
                        DynamicParameters? parametersInsert = new DynamicParameters(item_model);
                        string query = "INSERT INTO [SLS].[Quotation] ([QuotationId] ,[CustomerPartyRef] ,[CustomerRealName] ,[CustomerRealName_En] ,[SaleTypeRef] ,[PartyAddressRef] ,[Number] ,[Date] ,[ExpirationDate] ,[CurrencyRef] ,[DeliveryLocationRef] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[NetPriceInBaseCurrency] ,[Rate] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[Closed] ,[FiscalYearRef] ,[ReceiptRef] ,[PaymentRef] ,[Guid]) VALUES (@QuotationId, @CustomerPartyRef, @CustomerRealName, @CustomerRealName_En, @SaleTypeRef, @PartyAddressRef, @Number, @Date, @ExpirationDate, @CurrencyRef, @DeliveryLocationRef, @Price, @PriceInBaseCurrency, @Discount, @DiscountInBaseCurrency, @Addition, @AdditionInBaseCurrency, @Tax, @TaxInBaseCurrency, @Duty, @DutyInBaseCurrency, @AdditionFactor_VatEffective, @AdditionFactorInBaseCurrency_VatEffective, @AdditionFactor_VatIneffective, @AdditionFactorInBaseCurrency_VatIneffective, @NetPriceInBaseCurrency, @Rate, @Version, @Creator, @CreationDate, @LastModifier, @LastModificationDate, @Closed, @FiscalYearRef, @ReceiptRef, @PaymentRef, @Guid )";
                        // A plain INSERT returns no result set, so ExecuteScalar gives null when
                        // it succeeds; null is taken as success here. A non-null value is reported
                        // as an error in the else branch.
                        var result = cnn.ExecuteScalar<object>(query, parametersInsert, transaction);
                        if (result == null)
                        {
                            // The note row gets its own id from the FMK.ExtraData counter.
                            // EntityTypeName and EntityRef tie it to the new quotation id, and
                            // Note holds the request's Description.
                            int extraId = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", cnn, transaction);
                            var ParametersFmk = new DynamicParameters();
                            ParametersFmk.Add("@ExtraDataID", extraId);
                            ParametersFmk.Add("@EntityTypeName", "SG.Sales.InvoiceManagement.Common.DsQuotation");
                            ParametersFmk.Add("@EntityRef", newid);
                            ParametersFmk.Add("@Note", item.Description);
                            ParametersFmk.Add("@Version", 1);
                            string queryFmk = "INSERT INTO [FMK].[ExtraData] ([ExtraDataID] ,[EntityTypeName] ,[EntityRef] ,[Note] , [Version]) VALUES (@ExtraDataID ,@EntityTypeName ,@EntityRef ,@Note , @Version)";
                            var resultFmk = cnn.ExecuteScalar<object>(queryFmk, ParametersFmk, transaction);
                            // Both counters are written back after the header and note inserts
                            // ran, on cnn and in transaction.
                            SettId.Set("FMK.ExtraData", "ExtraDataID", extraId, cnn, transaction);
                            SettId.Set("SLS.Quotation", "QuotationId", newid, cnn, transaction);
                            // The lifted comparison is false for a null list as well as an empty
                            // one, so both cases end in the "QuotationItem Not Count" rollback.
                            if (item.QuotationItem?.Count > 0)
                            {
                                // rd becomes the row's RowID. It starts at 1 and grows after each
                                // inserted row, so three rows get 1, 2 and 3.
                                int rd = 1;
                                foreach (ViewModelMainQuotationItem row in item.QuotationItem)
                                {
                                    #region checkItem 
                                    // A row needs either ItemRef or a usable Code. The literal
                                    // strings "null" and "NULL" count as missing, just like null
                                    // and "".
                                    if (row.ItemRef == null && row.Code is null or "" or "null" or "NULL")
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : ItemRef Or ItemCode Required";
                                        return Response;
                                    }
                                    // The checks from here on run in order and stop at the first
                                    // failure. Any failing row rolls back the whole quotation,
                                    // including the header, the note and earlier rows, even though
                                    // later code would fall back on the same fields with ??.
                                    if (row.Quantity == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Quantity Required";
                                        return Response;
                                    }
                                    if (row.Fee == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Fee Required";
                                        return Response;
                                    }
                                    if (row.Price == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Price Required";
                                        return Response;
                                    }
                                    if (row.Discount == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Discount Required";
                                        return Response;
                                    }
                                    if (row.Addition == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Addition Required";
                                        return Response;
                                    }
                                    if (row.Tax == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Tax Required";
                                        return Response;
                                    }
                                    if (row.Duty == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Tax Required";
                                        return Response;
                                    }
                                    if (row.NetPrice == null)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : NetPrice Required";
                                        return Response;
                                    }
                                    // Only a Description longer than 255 characters rejects the
                                    // row. A null or shorter description passes.
                                    if (row.Description?.Length > 255)
                                    {
                                        transaction.Rollback();
                                        cnn.Close();
                                        Response = "Application Error : Description Required";
                                        return Response;
                                    }
                                    // A TracingRef of 0 is treated as no tracing, so the column
                                    // receives NULL.
                                    if (row.TracingRef == 0)
                                    {
                                        row.TracingRef = null;
                                    }
                                    #endregion
                                    // An id is reserved for each row before the item lookup,
                                    // inside the same transaction as the other inserts.
                                    int qtirid = SettId.GetNextIdAndUpdateTrans("SLS.QuotationItem", cnn, transaction, 1);
                                    try
                                    {
                                        // The item is matched by id OR code. When ItemRef is null,
                                        // ItemID = NULL matches nothing, so only Code counts. If
                                        // both are given and point at different items, the query
                                        // has no ORDER BY, so QueryFirstOrDefault keeps whichever
                                        // row comes back first.
                                        string queryitem = "SELECT ItemID,Type,UnitsRatio FROM [INV].[Item] Where ItemID = @ItemID OR Code = @Code";
                                        ViewItem? objitem = cnn.QueryFirstOrDefault<ViewItem>(queryitem, new { row.Code, ItemID = row.ItemRef }, transaction);
                                        if (objitem != null)
                                        {

                                            // With a positive UnitsRatio, the entered quantity is
                                            // kept as SecondaryQuantity and Quantity is multiplied
                                            // by the ratio. For example, Quantity 3 with
                                            // UnitsRatio 12 stores SecondaryQuantity 3 and
                                            // Quantity 36. A null or non-positive ratio fails the
                                            // pattern and clears SecondaryQuantity.
                                            if (objitem is { UnitsRatio: > 0 })
                                            {
                                                row.SecondaryQuantity = row.Quantity;
                                                row.Quantity = row.Quantity * decimal.Parse((objitem.UnitsRatio ?? 1).ToString());
                                            }
                                            else
                                            {
                                                row.SecondaryQuantity = null;
                                            }

                                            // The monetary amounts are rounded to whole numbers
                                            // with Math.Round's default to-even rule, so 2.5
                                            // becomes 2 and 3.5 becomes 4. Quantity and Fee are
                                            // not rounded. StockRef falls back from the row, to
                                            // the configured default, to 1.
                                            DataModelQuotationItem? OrderItem = new DataModelQuotationItem
                                            {
                                                QuotationItemID = qtirid,
                                                QuotationRef = newid,
                                                RowID = rd,
                                                ItemRef = objitem.ItemID,
                                                Quantity = row.Quantity ?? 1,
                                                SecondaryQuantity = row.SecondaryQuantity,
                                                Description = row.Description,
                                                Fee = row.Fee ?? 1,
                                                Addition = Math.Round(row.Addition ?? 0,0),
                                                AdditionFactorInBaseCurrency_VatEffective = 0,
                                                AdditionFactorInBaseCurrency_VatIneffective = 0,
                                                AdditionFactor_VatEffective = 0,
                                                AdditionFactor_VatIneffective = 0,
                                                AdditionInBaseCurrency = Math.Round(row.Addition ?? 0,0),
                                                AggregateAmountDiscountRate = 0,
                                                AggregateAmountPercentDiscount = 0,
                                                AggregateAmountPriceDiscount = 0,
                                                CustomerDiscount = row.CustomerDiscount ?? 0,
                                                CustomerDiscountRate = row.CustomerDiscountRate ?? 0,
                                                Description_En = row.Description,
                                                Discount =Math.Round(row.Discount ?? 0,0),
                                                DiscountInBaseCurrency =Math.Round(row.Discount ?? 0,0),
                                                DutyInBaseCurrency = Math.Round(row.Duty ?? 0,0),
                                                Duty = Math.Round(row.Duty ?? 0,0),
                                                IsAggregateDiscountInvoiceItem = false,
                                                IsReadyForProductOrder = false,
                                                NetPriceInBaseCurrency = Math.Round(row.NetPrice ?? 0,0),
                                                Price = Math.Round(row.Price ?? 0,0),
                                                PriceInBaseCurrency = Math.Round(row.Price ?? 0,0),
                                                PriceInfoDiscountRate = 0,
                                                PriceInfoPercentDiscount = 0,
                                                PriceInfoPriceDiscount = 0,
                                                Rate = 1,
                                                Tax = Math.Round(row.Tax ?? 0,0),
                                                TaxInBaseCurrency = Math.Round(row.Tax ?? 0,0),
                                                UsedQuantity = 0,
                                                TracingRef = row.TracingRef ?? null,
                                                StockRef = row.StockRef ?? obj_nornevel_config?.DefaultStockRef ?? 1,
                                                ProductPackRef = null,
                                                DiscountQuotationItemRef = null,
                                                ProductPackQuantity = null,
                                            };
                                            var OrderItemParams = new DynamicParameters(OrderItem);
                                            // For items of Type 2, StockRef and SecondaryQuantity
                                            // are added again as null. Dapper uses explicitly
                                            // added parameters over same-named template values, so
                                            // these rows are stored without stock or secondary
                                            // quantity.
                                            if (objitem.Type == 2)
                                            {
                                                OrderItemParams.Add("StockRef", null);
                                                OrderItemParams.Add("SecondaryQuantity", null);
                                            }
                                            string queryitemorder = "INSERT INTO [SLS].[QuotationItem] ([QuotationItemID] ,[QuotationRef] ,[RowID] ,[ItemRef] ,[TracingRef] ,[StockRef] ,[Quantity] ,[SecondaryQuantity] ,[Fee] ,[Price] ,[PriceInBaseCurrency] ,[Discount] ,[DiscountInBaseCurrency] ,[PriceInfoDiscountRate] ,[CustomerDiscountRate] ,[Addition] ,[AdditionInBaseCurrency] ,[Tax] ,[TaxInBaseCurrency] ,[Duty] ,[DutyInBaseCurrency] ,[NetPriceInBaseCurrency] ,[Rate] ,[UsedQuantity] ,[Description] ,[Description_En] ,[PriceInfoPriceDiscount] ,[PriceInfoPercentDiscount] ,[CustomerDiscount] ,[ProductPackRef] ,[ProductPackQuantity] ,[AggregateAmountDiscountRate] ,[AggregateAmountPriceDiscount] ,[AggregateAmountPercentDiscount] ,[AdditionFactor_VatEffective] ,[AdditionFactorInBaseCurrency_VatEffective] ,[AdditionFactor_VatIneffective] ,[AdditionFactorInBaseCurrency_VatIneffective] ,[IsAggregateDiscountInvoiceItem] ,[IsReadyForProductOrder]) VALUES (@QuotationItemID ,@QuotationRef ,@RowID ,@ItemRef ,@TracingRef ,@StockRef ,@Quantity ,@SecondaryQuantity ,@Fee ,@Price ,@PriceInBaseCurrency ,@Discount ,@DiscountInBaseCurrency ,@PriceInfoDiscountRate ,@CustomerDiscountRate ,@Addition ,@AdditionInBaseCurrency ,@Tax ,@TaxInBaseCurrency ,@Duty ,@DutyInBaseCurrency ,@NetPriceInBaseCurrency ,@Rate ,@UsedQuantity ,@Description ,@Description_En  ,@PriceInfoPriceDiscount ,@PriceInfoPercentDiscount ,@CustomerDiscount ,@ProductPackRef ,@ProductPackQuantity ,@AggregateAmountDiscountRate ,@AggregateAmountPriceDiscount ,@AggregateAmountPercentDiscount ,@AdditionFactor_VatEffective ,@AdditionFactorInBaseCurrency_VatEffective ,@AdditionFactor_VatIneffective ,@AdditionFactorInBaseCurrency_VatIneffective ,@IsAggregateDiscountInvoiceItem ,@IsReadyForProductOrder)";
                                            int OrderItemResult = cnn.Execute(queryitemorder, OrderItemParams, transaction);
                                        }
                                        else
                                        {
                                            // An item that matches neither ItemRef nor Code rolls
                                            // back the entire quotation rather than skipping the
                                            // row.
                                            transaction.Rollback();
                                            cnn.Close();
                                            Response = "Application Error : Item Not Found";
                                            return Response;
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        // The exception is rethrown with the "Application Error :
                                        // " prefix, using the inner exception's message when one
                                        // exists. The enclosing catch blocks then handle it, so it
                                        // does not leave the method.
                                        transaction.Rollback();
                                        cnn.Close();
                                        if (e.InnerException != null) throw new Exception("Application Error : " + e.InnerException.Message);
                                        throw new Exception("Application Error : " + e.Message);
                                    }
                                    rd += 1;
                                }
                                // The commit happens only after every row has passed validation
                                // and been inserted.
                                transaction.Commit();
                                cnn.Close();
                                // For example, id 512 with number 1043 returns "512&1043". The
                                // number prefers item.Number, the same value stored in the header.
                                Response = newid.ToString() + "&" + (item.Number ?? Number).ToString();
                                return Response;
                            }
                            else
                            {
                                transaction.Rollback();
                                cnn.Close();
                                Response = "Application Error : QuotationItem Not Count";
                                return Response;
                            }
                        }
                        else
                        {
                            transaction.Rollback();
                            cnn.Close();
                            // Reached only when the header INSERT returned a value. That value's
                            // text is appended to the message.
                            Response = "Error Can't Insert Quotation : " + result?.ToString();
                            return Response;
                        }
                    }
                    else
                    {
                        // No DL code matched a party, so nothing has been inserted beyond the id
                        // and number calls made above.
                        transaction.Rollback();
                        cnn.Close();
                        Response = "Error Can't Insert Quotation : Party Not Found";
                        return Response;
                    }
                }
                catch (Exception e)
                {
                    // The rollback undoes this request's inserts; no other quotation is touched.
                    transaction.Rollback();
                    cnn.Close();
                    // Failures inside the quotation body end here with the exception's message
                    // appended, instead of being rethrown to the caller.
                    Response = "Error Can't Insert Quotation : " + e.Message;
                }
            }
            catch (Exception)
            {
                // Catches failures the inner catch does not handle, such as opening the connection
                // or the SettId calls made before the inner try. It returns a fixed text with no
                // exception detail.
                Response = "Error Can't Insert Quotation";
            }
            // Every path above has already set Response, so this return passes on the last message
            // assigned.
            return Response;
        }

        #endregion

    }
}
