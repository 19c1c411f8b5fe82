/*
 * Builds sales-invoice read models from the database with Dapper. One method assembles a single
 * invoice for PDF output, and two others list every invoice tied to a quotation or to a sale type,
 * each with its item rows. The PDF path runs its steps in order on one connection: the header
 * query, the item query, a load of the whole configuration table with a location lookup, and then
 * a call to RepositorySaleTypes for the invoice's sale types. Each of those steps fills its part
 * of the model only when its query returned something. The two list methods go through
 * Database.DapperEntities.ReturnListQuery and issue one item query for each invoice found.
 */
#pragma warning disable
using Dapper;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Returns the invoice whose InvoiceId equals id, with its items, company configuration and
        /// sale types attached. When no header row matches, or any step throws, the caller gets a
        /// new empty ViewModelInvoicePDF instead. It never gets null, but it cannot tell a missing
        /// invoice apart from a failure.
        /// </summary>
        public ViewModelInvoicePDF GetInvoiceInvoiceItemByInvoiceRefForPdf(object id)
        {
            try
            {
                LorviVan.ViewModels.Nornevel.ViewModelInvoicePDF _Invoice = new ViewModelInvoicePDF();
                // Every query up to the configuration lookup shares this one connection, and the
                // using block disposes it before the method returns, whichever path is taken.
                using (var db = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    // InvoiceRemaining computes RemainingAmount for each invoice as NetPrice minus
                    // the Key = 1 shred amount, minus settlement amounts whose settlement has no
                    // ShredItem row, with each null counted as 0. It forces the result to 0 when
                    // State is 2. For example, NetPrice 1000, shred 300 and other receipts 200
                    // give 500. TotalReceivedAmount sums every DebitEntityType = 1 settlement
                    // item, shredded or not. HasSendedMainBill and HasManualBill become 1 when a
                    // matching TaxPayerBill points at the invoice through InvoiceRef or, failing
                    // that, through ExportServiceInvoiceRef.
                    var invoice = db.QueryFirstOrDefault<ViewModelInvoicePDF>(
                        @"WITH InvoiceRemaining AS (
    SELECT I.InvoiceId,
           CASE WHEN ISNULL(I.State, 0) = 2 THEN 0 ELSE ISNULL(I.NetPrice, 0) - ISNULL(SH.ShredAmount, 0) - ISNULL(ROTS.ReceiptsOtherThanShred, 0) END AS RemainingAmount,
           ISNULL(PSItem.SumAmount, 0) AS TotalReceivedAmount
    FROM SLS.Invoice AS I
    LEFT OUTER JOIN (SELECT DebitEntityRef, SUM(Amount) AS SumAmount FROM RPA.PartyAccountSettlementItem AS PSI WHERE (DebitEntityType = 1) GROUP BY DebitEntityRef) AS PSItem ON I.InvoiceId = PSItem.DebitEntityRef
    LEFT OUTER JOIN (SELECT TargetRef, Amount AS ShredAmount FROM GNR.Shred AS S WHERE ([Key] = 1)) AS SH ON I.InvoiceId = SH.TargetRef
    LEFT OUTER JOIN (SELECT PASI.DebitEntityRef, SUM(PASI.Amount) AS ReceiptsOtherThanShred FROM RPA.PartyAccountSettlementItem AS PASI LEFT OUTER JOIN GNR.ShredItem AS SI ON SI.PartySettlementRef = PASI.PartyAccountSettlementRef WHERE (PASI.DebitEntityType = 1) AND (SI.PartySettlementRef IS NULL) GROUP BY PASI.DebitEntityRef) AS ROTS ON I.InvoiceId = ROTS.DebitEntityRef
)

SELECT
    I.InvoiceId, I.CustomerPartyRef, P.DLTitle AS CustomerPartyName, P.DLTitle_En AS CustomerPartyName_En, P.DLRef AS CustomerPartyDLRef, P.DLCode AS CustomerPartyDLCode, P.DiscountRate AS DiscountOnCustomer, P.CustomerGroupingRef, P.CustomerGroupingTitle, P.CustomerGroupingTitle_En, P.CustomerGroupingCode, I.SaleTypeRef, I.SignatureRef, S.Number AS SaleTypeNumber, S.Title AS SaleTypeTitle, S.SaleTypeMarket, S.Title_En AS SaleTypeTitle_En, I.PartyAddressRef, PA.Address AS PartyAddress, PA.Adress_En AS PartyAddress_En, I.Number, I.QuotationRef, Q.Number AS QuotationNumber, I.OrderRef, O.Number AS OrderNumber, I.Date, I.CurrencyRef, C.Title AS CurrencyTitle, C.Title_En AS CurrencyTitle_En, I.DeliveryLocationRef, DLL.Title AS DeliveryLocationTitle, DLL.Title_En AS DeliveryLocationTitle_En, I.ShouldControlCustomerCredit, C.PrecisionCount AS CurrencyPrecisionCount, I.SLRef, A.FullCode AS SLCode, A.Title AS SLTitle, A.Title_En AS SLTitle_En, I.State, I.Price, I.PriceInBaseCurrency, I.Discount, I.DiscountInBaseCurrency, I.Addition, I.AdditionInBaseCurrency, I.Tax, I.TaxInBaseCurrency, I.Duty, I.AdditionFactor_VatEffective, I.AdditionFactorInBaseCurrency_VatEffective, I.AdditionFactor_VatIneffective, I.AdditionFactorInBaseCurrency_VatIneffective, ISNULL(I.AdditionFactor_VatEffective, 0) + ISNULL(I.AdditionFactor_VatIneffective, 0) AS AdditionFactor, ISNULL(I.AdditionFactorInBaseCurrency_VatEffective, 0) + ISNULL(I.AdditionFactorInBaseCurrency_VatIneffective, 0) AS AdditionFactorInBaseCurrency, I.DutyInBaseCurrency, I.NetPrice, I.NetPriceInBaseCurrency, I.Rate, I.Version, I.Creator, I.CreationDate, I.LastModifier, I.LastModificationDate, I.FiscalYearRef, I.VoucherRef, V.Number AS VoucherNumber, V.Date AS VoucherDate, P.IdentificationCode AS CustomerIdentificationCode, P.EconomicCode AS CustomerEconomicCode, P.PassportNumber AS CustomerPassportNumber, ll.State AS CustomerState, ll.State_En AS CustomerState_En, ll.City AS CustomerCity, ll.City_En AS CustomerCity_En, ll.Village AS CustomerVillage, PA.ZipCode AS CustomerZipCode, PA.BranchCode AS CustomerBranchCode, (SELECT TOP (1) Phone FROM GNR.PartyPhone WHERE (P.PartyId = PartyRef) AND (Type = 1) OR (P.PartyId = PartyRef) AND (IsMain = 1) ORDER BY IsMain DESC) AS CustomerPhone, (SELECT TOP (1) Phone FROM GNR.PartyPhone AS PartyPhone_1 WHERE (P.PartyId = PartyRef) AND (Type = 5)) AS CustomerFax, P.Email AS CustomerEMail, P.IsInBlacklist AS CustomerIsInBlacklist, cUsr.Name AS CreatorName, cUsr.Name_En AS CreatorName_En, mUsr.Name AS ModifierName, mUsr.Name_En AS ModifierName_En, I.BaseOnInventoryDelivery, I.CustomerRealName, I.CustomerRealName_En, NULL AS BillRemainder, NULL AS VendorRemainder, NULL AS CustomerRemainder, IRemaining.RemainingAmount, IRemaining.TotalReceivedAmount, PPA.AreaTitle, PPA.AreaTitle_En, PPA.PathTitle, PPA.PathTitle_En, I.Guid, I.Description, I.AgreementRef, DA.Title AS Agreements, I.TaxPayerBillIssueDateTime, I.SettlementType, 
    CASE WHEN MainTPB.InvoiceRef IS NULL THEN 0 ELSE 1 END AS HasSendedMainBill, 
    CASE WHEN ManualTPBs.InvoiceRef IS NULL THEN 0 ELSE 1 END AS HasManualBill,
	fmk.ExtraData.Note,P.RegistrationCode

FROM SLS.Invoice AS I 
    INNER JOIN GNR.vwParty AS P ON I.CustomerPartyRef = P.PartyId 
    INNER JOIN GNR.DeliveryLocation AS DLL ON I.DeliveryLocationRef = DLL.DeliveryLocationID 
    INNER JOIN InvoiceRemaining AS IRemaining ON IRemaining.InvoiceId = I.InvoiceId 
    LEFT OUTER JOIN GNR.PartyAddress AS PA ON I.PartyAddressRef = PA.PartyAddressId 
    LEFT OUTER JOIN GNR.Currency AS C ON I.CurrencyRef = C.CurrencyID 
    LEFT OUTER JOIN SLS.Quotation AS Q ON I.QuotationRef = Q.QuotationId 
    LEFT OUTER JOIN DST.[Order] AS O ON I.OrderRef = O.OrderID 
    INNER JOIN ACC.vwAccount AS A ON I.SLRef = A.AccountId 
	LEFT OUTER JOIN FMK.ExtraData ON I.InvoiceId = FMK.ExtraData.EntityRef AND FMK.ExtraData.EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsInvoice'
    LEFT OUTER JOIN GNR.vwLocationList AS ll ON PA.LocationRef = ll.LocationId 
    LEFT OUTER JOIN ACC.Voucher AS V ON I.VoucherRef = V.VoucherId 
    LEFT OUTER JOIN SLS.SaleType AS S ON I.SaleTypeRef = S.SaleTypeId 
    LEFT OUTER JOIN FMK.[User] AS cUsr ON I.Creator = cUsr.UserID 
    LEFT OUTER JOIN FMK.[User] AS mUsr ON I.LastModifier = mUsr.UserID 
    LEFT OUTER JOIN DST.vwPathPartyAddress AS PPA ON I.PartyAddressRef = PPA.PartyAddressRef 
    LEFT OUTER JOIN DST.Agreement AS DA ON I.AgreementRef = DA.AgreementId 
    LEFT OUTER JOIN (
        SELECT ISNULL(InvoiceRef, ExportServiceInvoiceRef) AS InvoiceRef 
        FROM GNR.TaxPayerBill 
        WHERE ActionTypeIns = 1 AND State = 4 AND InvoiceRef IS NOT NULL OR ActionTypeIns = 1 AND State = 4 AND ExportServiceInvoiceRef IS NOT NULL 
        GROUP BY InvoiceRef, ExportServiceInvoiceRef
    ) AS MainTPB ON I.InvoiceId = MainTPB.InvoiceRef 
    LEFT OUTER JOIN (
        SELECT ISNULL(InvoiceRef, ExportServiceInvoiceRef) AS InvoiceRef 
        FROM GNR.TaxPayerBill 
        WHERE MakingMethod = 2 AND InvoiceRef IS NOT NULL OR MakingMethod = 2 AND ExportServiceInvoiceRef IS NOT NULL 
        GROUP BY InvoiceRef, ExportServiceInvoiceRef
    ) AS ManualTPBs ON ManualTPBs.InvoiceRef = I.InvoiceId
WHERE (I.InvoiceId = @InvoiceId)"
                , new
                {
                    InvoiceId = id
                });

                    // The header query inner-joins the party, delivery location and account, so an
                    // invoice missing any of them comes back null here and the method falls
                    // through to the empty result. If the joins yield several rows,
                    // QueryFirstOrDefault keeps only the first. CustomerPhone picks an IsMain
                    // phone ahead of a Type = 1 phone because of the ORDER BY IsMain DESC.
                    if (invoice is not null)
                    {
                        ViewModelInvoicePDF _invoice = invoice;
                        // The RIGHT OUTER JOIN keeps every invoice item, even one whose item or
                        // unit row is absent; ItemCode, ItemTitle, UnitTitle, BarCode and IranCode
                        // are then null. Rows come in RowID order.
                        var invoiceItem = db.Query<ViewModelInvoiceItems>("SELECT     TOP (100) PERCENT SLS.InvoiceItem.InvoiceItemID, SLS.InvoiceItem.InvoiceRef, SLS.InvoiceItem.RowID, SLS.InvoiceItem.ItemRef, SLS.InvoiceItem.TracingRef, SLS.InvoiceItem.StockRef, SLS.InvoiceItem.Quantity, SLS.InvoiceItem.SecondaryQuantity, SLS.InvoiceItem.Fee, SLS.InvoiceItem.Price, SLS.InvoiceItem.Discount, SLS.InvoiceItem.Tax, SLS.InvoiceItem.Addition, SLS.InvoiceItem.QuotationItemRef, SLS.InvoiceItem.Description,SLS.InvoiceItem.NetPrice, INV.Item.Code AS ItemCode, INV.Item.Title AS ItemTitle, INV.Unit.Title AS UnitTitle, INV.Item.BarCode, INV.Item.IranCode FROM         INV.Unit INNER JOIN INV.Item ON INV.Unit.UnitID = INV.Item.UnitRef RIGHT OUTER JOIN SLS.InvoiceItem ON INV.Item.ItemID = SLS.InvoiceItem.ItemRef Where InvoiceRef = @InvoiceId order by RowID", new
                        {
                            InvoiceId = id
                        });
                        // Materialising the list once lets the count check and the assignment use
                        // the same rows, without enumerating the query result twice.
                        List<ViewModelInvoiceItems> _InvoiceItem = invoiceItem.ToList();
                        // When the invoice has no items, InvoiceItem is not assigned and keeps
                        // whatever value the view model starts with.
                        if (_InvoiceItem.Count > 0)
                        {
                            _invoice.InvoiceItem = _InvoiceItem;
                        }
                        // The whole configuration table is read, and the key matching below is
                        // done in memory.
                        string sql = @"SELECT [Key], Value FROM FMK.Configuration";
                        // The positional arguments are Dapper's transaction (null) and buffered
                        // (true), so every row is read before the connection is used again.
                        List<ViewModelsNornevelConfiguration> ltsConfiguration = db.Query<ViewModelsNornevelConfiguration>(sql, param: null, null, true).ToList();
                        // An empty configuration table skips the company fields, the customer
                        // fields and the location lookup, and leaves ConfigurationItem unassigned
                        // on the invoice.
                        if (ltsConfiguration.Count > 0)
                        {
                            // Each company field takes the first configuration row, in query
                            // order, whose Key contains the given text; the local address and
                            // name skip the English keys. A key that is not found
                            // becomes "" rather than null. Customer fields are copied from the
                            // invoice row already loaded, with null turned into "".
                            ViewModelsNornevelConfigurationItem configurationItem = new ViewModelsNornevelConfigurationItem
                            {
                                CompanyAddress = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyAddress") && !key.Key.Contains("CompanyAddressEnglish"))?.Value ?? "",
                                CompanyEconomicCode = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyEconomicCode"))?.Value ?? "",
                                CompanyEmailAddress = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyEmailAddress"))?.Value ?? "",
                                CompanyFax = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyFax"))?.Value ?? "",
                                CompanyPhone = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyPhone"))?.Value ?? "",
                                CompanyPostCode = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyPostCode"))?.Value ?? "",
                                CompanyName = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyName") && !key.Key.Contains("CompanyName_En"))?.Value ?? "",
                                CompanyAddressEnglish = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyAddressEnglish"))?.Value ?? "",
                                CompanyCellNumber = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyCellNumber"))?.Value ?? "",
                                CompanyLocation = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyLocation"))?.Value ?? "",
                                CompanyName_En = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyName_En"))?.Value ?? "",
                                CompanyNationalId = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyNationalId"))?.Value ?? "",
                                CompanyRegistrationCode = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyRegistrationCode"))?.Value ?? "",
                                CompanySms = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanySms"))?.Value ?? "",
                                CustomerName = _invoice.Name ?? "",
                                CustomerLastName = _invoice.LastName ?? "",
                                CustomerAddress = _invoice.PartyAddress ?? "",
                                CustomerPhone = _invoice.CustomerPhone ?? ""
                            };
                            // This repeats the CompanyLocation match from above, so the lookup
                            // uses the same value that configurationItem.CompanyLocation holds.
                            string companyLocationRef = ltsConfiguration?.FirstOrDefault(key => key.Key.Contains("CompanyLocation"))?.Value ?? "";
                            // The table joins to itself: the location row gives
                            // CompanyLocationTitle, and the row named by its Parent gives
                            // CompanyLocationProvinceTitle. A location with no parent row
                            // therefore returns nothing.
                            var res = db.QueryFirstOrDefault<ViewModelsNornevelConfigurationItem>("SELECT GNR.Location.Title AS CompanyLocationTitle, Location_1.Title AS CompanyLocationProvinceTitle FROM GNR.Location INNER JOIN GNR.Location AS Location_1 ON GNR.Location.Parent = Location_1.LocationId WHERE (GNR.Location.LocationId  = @LocationId)", new
                            {
                                LocationId = companyLocationRef
                            });
                            // A null result, meaning no such location or no parent, leaves both
                            // location titles unset while the rest of configurationItem is still
                            // attached.
                            if (res != null)
                            {
                                configurationItem.CompanyLocationTitle = res.CompanyLocationTitle;
                                configurationItem.CompanyLocationProvinceTitle = res.CompanyLocationProvinceTitle;
                            }
                            _invoice.ConfigurationItem = configurationItem;

                        }
                        // From here on _Invoice and _invoice refer to the same object, so setting
                        // SaleTypes also changes the model that holds the items and configuration.
                        _Invoice = _invoice;
                        RepositorySaleTypes st = new();
                        // This is a separate repository call, made with the id read back from the
                        // header row rather than the raw id argument. SaleTypes is assigned only
                        // when the call returns non-null.
                        var sale = st.GetInvoiceSaleTypes(invoice.InvoiceId);
                        if (sale != null)
                        {
                            _Invoice.SaleTypes = sale;
                        }
                        return _Invoice;
                    }
                }
                // Reached only when the header query returned no row.
                return new ViewModelInvoicePDF();

            }
            catch (Exception)
            {
                // Any exception in the queries or the mapping is swallowed here, and the caller
                // receives the same empty model as for a missing invoice.
                return new ViewModelInvoicePDF();
            }
        }




        /// <summary>
        /// Lists every invoice whose QuotationRef equals id, newest InvoiceId first, and attaches
        /// each invoice's items. With no matching invoice the result is an empty list, not null.
        /// </summary>
        public async Task<List<Model.Nornevel.Invoice>> GetInvoiceInvoiceItemByQuotationRef(object id)
        {
            List<Model.Nornevel.Invoice> _Invoice = new List<Model.Nornevel.Invoice>();
            // The id is sent as its string form. A null id becomes a null parameter, and under SQL
            // comparison rules a null parameter matches no rows, which yields an empty list.
            IEnumerable<Model.Nornevel.Invoice> invoice = await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Invoice>("SELECT * FROM SLS.Invoice Where QuotationRef = @QuotationRef order by InvoiceId desc", __connectionstring, new { QuotationRef = id?.ToString() });
            List<Model.Nornevel.Invoice> _invoice = invoice.ToList();
            if (_invoice.Any())
            {
                // Each invoice costs one more query, so ten matching invoices mean eleven round
                // trips in total.
                foreach (var invoice1 in _invoice)
                {
                    Model.Nornevel.Invoice _invoice1 = new Model.Nornevel.Invoice();
                    _invoice1 = invoice1;
                    // Items are ordered by descending InvoiceItemID, unlike the RowID order used
                    // for the PDF view.
                    IEnumerable<Model.Nornevel.InvoiceItem> invoiceItem = await Database.DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT InvoiceItemID, InvoiceRef, RowID, ItemRef, StockRef, Quantity, SecondaryQuantity, Fee, TracingRef, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, PriceInfoDiscountRate, CustomerDiscountRate, Addition, AdditionInBaseCurrency, Tax, TaxInBaseCurrency, Duty, DutyInBaseCurrency, NetPriceInBaseCurrency, Rate, QuotationItemRef, Description, Description_En, DiscountInvoiceItemRef, PriceInfoPriceDiscount, PriceInfoPercentDiscount, CustomerDiscount, ProductPackRef, ProductPackQuantity, AggregateAmountDiscountRate, AggregateAmountPriceDiscount, AggregateAmountPercentDiscount, AdditionFactor_VatEffective, AdditionFactorInBaseCurrency_VatEffective, AdditionFactor_VatIneffective, AdditionFactorInBaseCurrency_VatIneffective, OrderItemRef,  NetPrice FROM SLS.InvoiceItem Where InvoiceRef = '" + invoice1.InvoiceId.ToString() + "' order by InvoiceItemID desc", __connectionstring);
                    List<Model.Nornevel.InvoiceItem> _invoiceItem = invoiceItem.ToList();
                    // An invoice without items is still added to the result; only its InvoiceItem
                    // assignment is skipped.
                    if (_invoiceItem.Count != 0)
                    {
                        _invoice1.InvoiceItem = _invoiceItem;
                    }
                    _Invoice.Add(_invoice1);
                }
            }
            return _Invoice;
        }
        /// <summary>
        /// Works the same way as GetInvoiceInvoiceItemByQuotationRef, but filters on SaleTypeRef.
        /// The invoices come newest first, each gets its own item query, and the result is an empty
        /// list when nothing matches.
        /// </summary>
        public async Task<List<Model.Nornevel.Invoice>> GetInvoiceInvoiceItemBySaleTypeRef(object id)
        {
            List<Model.Nornevel.Invoice> _Invoice = new List<Model.Nornevel.Invoice>();
            // As in the quotation variant, a null id becomes a null parameter and matches no
            // invoices.
            IEnumerable<Model.Nornevel.Invoice> invoice = await Database.DapperEntities.ReturnListQuery<Model.Nornevel.Invoice>("SELECT * FROM SLS.Invoice Where SaleTypeRef = @SaleTypeRef order by InvoiceId desc", __connectionstring, new { SaleTypeRef = id?.ToString() });
            List<Model.Nornevel.Invoice> _invoice = invoice.ToList();
            if (_invoice.Any())
            {
                foreach (var invoice1 in _invoice)
                {
                    Model.Nornevel.Invoice _invoice1 = new();
                    _invoice1 = invoice1;
                    IEnumerable<Model.Nornevel.InvoiceItem> invoiceItem = await Database.DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT InvoiceItemID, InvoiceRef, RowID, ItemRef, StockRef, Quantity, SecondaryQuantity, Fee, TracingRef, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, PriceInfoDiscountRate, CustomerDiscountRate, Addition, AdditionInBaseCurrency, Tax, TaxInBaseCurrency, Duty, DutyInBaseCurrency, NetPriceInBaseCurrency, Rate, QuotationItemRef, Description, Description_En, DiscountInvoiceItemRef, PriceInfoPriceDiscount, PriceInfoPercentDiscount, CustomerDiscount, ProductPackRef, ProductPackQuantity, AggregateAmountDiscountRate, AggregateAmountPriceDiscount, AggregateAmountPercentDiscount, AdditionFactor_VatEffective, AdditionFactorInBaseCurrency_VatEffective, AdditionFactor_VatIneffective, AdditionFactorInBaseCurrency_VatIneffective, OrderItemRef,  NetPrice FROM SLS.InvoiceItem Where InvoiceRef = '" + invoice1.InvoiceId.ToString() + "' order by InvoiceItemID desc", __connectionstring);
                    List<Model.Nornevel.InvoiceItem> _invoiceItem = invoiceItem.ToList();
                    // Invoices with no items are kept in the list, with InvoiceItem left as the
                    // loaded model had it.
                    if (_invoiceItem.Count != 0)
                    {
                        _invoice1.InvoiceItem = _invoiceItem;
                    }
                    _Invoice.Add(_invoice1);
                }
            }
            return _Invoice;
        }
    }
}
#pragma warning restore
