/*
 * Reads sales quotations and their line items from SQL Server with Dapper and returns them in two
 * shapes. The first method builds a print-ready view model: it reads the quotation header joined
 * with customer, address, currency, delivery and sale-type data, then the items, then company
 * settings from FMK.Configuration, then the sale types from RepositorySaleTypes. The other three
 * methods return the Quotation entity with its QuotationItem list, looked up by id or by number.
 * Two of them go through DapperEntities with __connectionstring, and the last opens its own
 * connection from Connection.SepiNornevel().
 */
using Dapper;
using Serilog;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Nornevel;
using static LorviVan.ViewModels.Nornevel.ViewModelQuotationDasht;
using SmsIrRestfulNetCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net.Http.Json;
using System.Threading.Tasks;
using static Dapper.SqlMapper;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {

        /// <summary>
        /// Returns null when no header row matches the id. Because the header query uses inner
        /// joins on currency, party, delivery location and creating user, a quotation with a broken
        /// reference to any of these also yields null.
        /// </summary>
        public ViewModelQuotationPDF GetQuotationQuotationItemByQuotationRefPDF(object id)
        {
            ViewModelQuotationPDF Qutoation = new ViewModelQuotationPDF();

            // The connection is never opened here; each Dapper call opens a closed connection for
            // that one query and closes it again, so all the queries below share this object
            // without an explicit Open.
            SqlConnection _con = new SqlConnection(Connection.SepiNornevel());
            string _s;

            // RemainedDaysToExpiration is clamped at zero. For example, an expiry 5 days ahead
            // gives 5, while one 3 days past gives DATEDIFF -3, which becomes 0. In the
            // CustomerPhone subquery AND binds tighter than OR, so it picks the party's phones
            // that have Type 1 or IsMain 1, and ORDER BY IsMain DESC puts a main phone first.
            // AdditionFactor adds the VAT-effective and VAT-ineffective parts with NULL taken as
            // 0, so 10 and NULL give 10.
            var _Quotation = _con.QueryFirstOrDefault<ViewModelQuotationPDF>("SELECT Q.QuotationId, Q.CustomerPartyRef, P.DLTitle AS CustomerPartyName, P.DLTitle_En AS CustomerPartyName_En, P.DLRef AS CustomerPartyDLRef, P.DLCode AS CustomerPartyDLCode, P.DiscountRate AS DiscountOnCustomer, P.CustomerGroupingRef, P.CustomerGroupingTitle, ISNULL(Q.CustomerRealName, P.DLTitle) AS CustomerRealName, ISNULL(Q.CustomerRealName_En, P.DLTitle_En) AS CustomerRealName_En, Q.PartyAddressRef, PA.Address AS PartyAddress, S.SaleTypeMarket, PA.Adress_En AS PartyAddress_En, Q.SaleTypeRef, S.Number AS SaleTypeNumber, S.Title AS SaleTypeTitle, S.Title_En AS SaleTypeTitle_En, Q.Number, Q.Date, Q.ExpirationDate, Q.CurrencyRef, C.Title AS CurrencyTitle, C.Title_En AS CurrencyTitle_En, C.PrecisionCount AS CurrencyPrecisionCount, Q.Price, Q.DeliveryLocationRef, DLL.Title AS DeliveryLocationTitle, DLL.Title_En AS DeliveryLocationTitle_En, Q.Discount, Q.Addition, Q.Tax, Q.Duty, Q.NetPrice, Q.Rate, Q.Version, Q.Creator, Q.CreationDate, Q.LastModifier, Q.Closed, Q.FiscalYearRef, P.IdentificationCode AS CustomerIdentificationCode, P.EconomicCode AS CustomerEconomicCode, ISNULL(Q.AdditionFactor_VatEffective, 0) + ISNULL(Q.AdditionFactor_VatIneffective, 0) AS AdditionFactor, ISNULL(Q.AdditionFactorInBaseCurrency_VatEffective, 0) + ISNULL(Q.AdditionFactorInBaseCurrency_VatIneffective, 0) AS AdditionFactorInBaseCurrency, ll.State AS CustomerState, ll.State_En AS CustomerState_En, ll.City AS CustomerCity, ll.City_En AS CustomerCity_En, ll.Village AS CustomerVillage, PA.ZipCode AS CustomerZipCode, (SELECT TOP (1) Phone FROM GNR.PartyPhone WHERE (P.PartyId = PartyRef) AND (Type = 1) OR (P.PartyId = PartyRef) AND (IsMain = 1) ORDER BY IsMain DESC) AS CustomerPhone, (SELECT TOP (1) Phone FROM GNR.PartyPhone AS PartyPhone_1 WHERE (P.PartyId = PartyRef) AND (Type = 5)) AS CustomerFax, P.Email AS CustomerEMail, '' AS BillRemainder, '' AS VendorRemainder, '' AS CustomerRemainder, CASE WHEN DATEDIFF(d, GETDATE(), ExpirationDate) < 0 THEN 0 ELSE DATEDIFF(d, GETDATE(), ExpirationDate) END AS RemainedDaysToExpiration, U.Name AS CreatorName, Q.LastModificationDate, P.Name, P.LastName, FMK.ExtraData.Note ,P.RegistrationCode FROM SLS.Quotation AS Q INNER JOIN GNR.Currency AS C ON C.CurrencyID = Q.CurrencyRef INNER JOIN GNR.vwParty AS P ON Q.CustomerPartyRef = P.PartyId INNER JOIN GNR.DeliveryLocation AS DLL ON Q.DeliveryLocationRef = DLL.DeliveryLocationID INNER JOIN FMK.[User] AS U ON U.UserID = Q.Creator LEFT OUTER JOIN FMK.ExtraData ON Q.QuotationId = FMK.ExtraData.EntityRef AND FMK.ExtraData.EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation' LEFT OUTER JOIN GNR.PartyAddress AS PA ON Q.PartyAddressRef = PA.PartyAddressId AND P.PartyId = PA.PartyRef AND P.PartyId = PA.PartyRef LEFT OUTER JOIN GNR.vwLocationList AS ll ON PA.LocationRef = ll.LocationId LEFT OUTER JOIN SLS.SaleType AS S ON Q.SaleTypeRef = S.SaleTypeId WHERE (Q.QuotationId = @QuotationId)",new { QuotationId =id});
           
            
            // Exits before any item or configuration query when the header is missing, so every
            // later step can assume a header exists.
            if (_Quotation != null)
                Qutoation = _Quotation;
            else
                return null;
            
            // Items come in RowID order, which is the row order of the printed document. The inner
            // joins to INV.Item and INV.Unit drop any item whose item or unit row is missing.
            var _QuotationItem = _con.Query<ViewModelQuotationItem>(
"SELECT SLS.QuotationItem.QuotationItemID, SLS.QuotationItem.QuotationRef, SLS.QuotationItem.RowID, SLS.QuotationItem.ItemRef, SLS.QuotationItem.TracingRef, SLS.QuotationItem.StockRef, SLS.QuotationItem.Quantity, SLS.QuotationItem.SecondaryQuantity, SLS.QuotationItem.Fee, SLS.QuotationItem.Price, SLS.QuotationItem.PriceInBaseCurrency, SLS.QuotationItem.Discount, SLS.QuotationItem.DiscountInBaseCurrency, SLS.QuotationItem.PriceInfoDiscountRate, SLS.QuotationItem.PriceInfoPriceDiscount, SLS.QuotationItem.PriceInfoPercentDiscount, SLS.QuotationItem.AggregateAmountDiscountRate, SLS.QuotationItem.AggregateAmountPriceDiscount, SLS.QuotationItem.AggregateAmountPercentDiscount, SLS.QuotationItem.CustomerDiscount, SLS.QuotationItem.CustomerDiscountRate, SLS.QuotationItem.Addition, SLS.QuotationItem.AdditionInBaseCurrency, SLS.QuotationItem.Tax, SLS.QuotationItem.TaxInBaseCurrency, SLS.QuotationItem.Duty, SLS.QuotationItem.DutyInBaseCurrency, SLS.QuotationItem.AdditionFactor_VatEffective, SLS.QuotationItem.AdditionFactorInBaseCurrency_VatEffective, SLS.QuotationItem.AdditionFactor_VatIneffective, SLS.QuotationItem.AdditionFactorInBaseCurrency_VatIneffective, SLS.QuotationItem.NetPriceInBaseCurrency, SLS.QuotationItem.Rate, SLS.QuotationItem.UsedQuantity, SLS.QuotationItem.Description, SLS.QuotationItem.ProductPackRef, SLS.QuotationItem.ProductPackQuantity, SLS.QuotationItem.Description_En, SLS.QuotationItem.NetPrice, INV.Item.Title AS ItemTitle, INV.Item.Code AS ItemCode, INV.Unit.Title AS UnitTitle, INV.Item.BarCode, INV.Item.IranCode FROM SLS.QuotationItem INNER JOIN INV.Item ON SLS.QuotationItem.ItemRef = INV.Item.ItemID INNER JOIN INV.Unit ON INV.Item.UnitRef = INV.Unit.UnitID WHERE (SLS.QuotationItem.QuotationRef = @Id) ORDER BY SLS.QuotationItem.RowID ",new { Id = id });
            
            // The list is assigned only when at least one item row came back, so with no rows
            // QuotationItem keeps the value the view model was created with.
            if (_QuotationItem.ToList() != null && _QuotationItem.ToList().Count > 0)
                Qutoation.QuotationItem = _QuotationItem.ToList();

            // This returns null only if QuotationItem holds a non-null empty collection. Whether a
            // quotation with no items returns null therefore depends on how ViewModelQuotationPDF
            // initialises that property.
            if (Qutoation.QuotationItem != null && Qutoation.QuotationItem.Count() == 0)
                return null;
          
            _s = "SELECT [Key], Value FROM FMK.Configuration";
            // Loads every configuration key and value; the company fields below are picked out of
            // this list in memory.
            var _Res = _con.Query<ViewModelsNornevelConfiguration>(_s, buffered: true).ToList();
            // Each key is matched by substring with Contains, and the first match in query order
            // wins. CompanyAddress and CompanyName must exclude their English variants because
            // "CompanyAddressEnglish" and "CompanyName_En" also contain the shorter key. A missing
            // key becomes an empty string. The customer fields are copied from the header already
            // read. If the table is empty, ConfigurationItem is not set at all.
            if (_Res.Count > 0)
            { Qutoation.ConfigurationItem = new ViewModelsNornevelConfigurationItem() 
                {
                CompanyAddress = _Res.FirstOrDefault(key => key.Key.Contains("CompanyAddress") && !key.Key.Contains("CompanyAddressEnglish"))?.Value ?? ""
            	, CompanyEconomicCode = _Res.FirstOrDefault(key => key.Key.Contains("CompanyEconomicCode"))?.Value ?? ""
	            , CompanyEmailAddress = _Res.FirstOrDefault(key => key.Key.Contains("CompanyEmailAddress"))?.Value ?? ""
	            , CompanyFax = _Res.FirstOrDefault(key => key.Key.Contains("CompanyFax"))?.Value ?? ""
	            , CompanyPhone = _Res.FirstOrDefault(key => key.Key.Contains("CompanyPhone"))?.Value ?? ""
	            , CompanyPostCode = _Res.FirstOrDefault(key => key.Key.Contains("CompanyPostCode"))?.Value ?? ""
	            , CompanyName = _Res.FirstOrDefault(key => key.Key.Contains("CompanyName") && !key.Key.Contains("CompanyName_En"))?.Value ?? ""
	            , CompanyAddressEnglish = _Res.FirstOrDefault(key => key.Key.Contains("CompanyAddressEnglish"))?.Value ?? ""
	            , CompanyCellNumber = _Res.FirstOrDefault(key => key.Key.Contains("CompanyCellNumber"))?.Value ?? ""
	            , CompanyLocation = _Res.FirstOrDefault(key => key.Key.Contains("CompanyLocation"))?.Value ?? ""
	            , CompanyName_En = _Res.FirstOrDefault(key => key.Key.Contains("CompanyName_En"))?.Value ?? ""
	            , CompanyNationalId = _Res.FirstOrDefault(key => key.Key.Contains("CompanyNationalId"))?.Value ?? ""
	            , CompanyRegistrationCode = _Res.FirstOrDefault(key => key.Key.Contains("CompanyRegistrationCode"))?.Value ?? ""
	            , CompanySms = _Res.FirstOrDefault(key => key.Key.Contains("CompanySms"))?.Value ?? ""
			        , CustomerName = Qutoation.Name ?? "" 
                , CustomerLastName = Qutoation.LastName ?? ""
                , CustomerAddress = Qutoation.PartyAddress ?? ""
                , CustomerPhone = Qutoation.CustomerPhone ?? ""
                };
                // The CompanyLocation setting is read again here so it can be passed as the
                // location id to the lookup that follows.
                string _CompanyLocation = _Res.FirstOrDefault(key => key.Key.Contains("CompanyLocation"))?.Value ?? "";
                // Resolves the company location's title and its parent's title, which is read as
                // the province. The inner self-join means a location with no parent row returns
                // nothing.
                var _QueryFirstOrDefault = _con.QueryFirstOrDefault<ViewModelsNornevelConfigurationItem>("SELECT GNR.Location.Title AS CompanyLocationTitle, Location_1.Title AS CompanyLocationProvinceTitle FROM GNR.Location INNER JOIN GNR.Location AS Location_1 ON GNR.Location.Parent = Location_1.LocationId WHERE (GNR.Location.LocationId  = @LocationId)", new {LocationId = _CompanyLocation});
                // When the location or its parent is not found, the two title fields keep whatever
                // value the configuration object was created with.
                if (_QueryFirstOrDefault != null)
                {
                    Qutoation.ConfigurationItem.CompanyLocationTitle = _QueryFirstOrDefault.CompanyLocationTitle;
                    Qutoation.ConfigurationItem.CompanyLocationProvinceTitle = _QueryFirstOrDefault.CompanyLocationProvinceTitle;
                }
            }

            // This check always passes at this point, because a null header has already returned.
            if(_Quotation != null)
            {
                RepositorySaleTypes _repositorySaleType = new RepositorySaleTypes();
                // The sale types are fetched by QuotationId as a single string, and the property
                // is left unchanged when the call returns null.
                string? _repositorySaleTypesResult = _repositorySaleType.GetQuotationSaleTypes(_Quotation.QuotationId);
                if(_repositorySaleTypesResult != null)
                    Qutoation.SaleTypes = _repositorySaleTypesResult;
            }
            
            return Qutoation;
        }

        /// <summary>
        /// Looks up a quotation by id through DapperEntities and returns it with its items. Any
        /// exception is caught and turned into null, so callers see an error and a missing
        /// quotation the same way.
        /// </summary>
        public async Task<Quotation?> GetQuotationQuotationItemByQuotationRefForInvoice(object id)
        {
            try
            {
                Quotation _Quotation = new Quotation();
                // The id is sent as a string parameter, and a null id gives a null parameter
                // value.
                IEnumerable<Quotation> _QuotationResult = await DapperEntities.ReturnListQuery<Quotation>("SELECT * FROM SLS.Quotation Where QuotationId = @QuotationId order by QuotationId desc",__connectionstring, new { QuotationId = id?.ToString() });
                var _Result = _QuotationResult.ToList();
                if (_Result.Any())
                {
                    // The rows come back in descending QuotationId order. Each pass loads the
                    // items for one row and overwrites _Quotation, so if several rows come back
                    // the last one, the lowest QuotationId, is returned.
                    foreach (var _QuotationItem in _Result)
                    {
                        Quotation _Qutoation = new Quotation();
                        _Qutoation = _QuotationItem;
                        // Unlike the header query, the quotation id is placed directly into the
                        // SQL text inside quotes rather than passed as a parameter. Items come
                        // back newest QuotationItemID first.
                        IEnumerable<QuotationItem> _QuotationItemResult = await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _QuotationItem.QuotationId.ToString() + "' order by QuotationItemID desc",__connectionstring);
                        var __Result = _QuotationItemResult.ToList();
                        // Items are attached only when some exist; otherwise QuotationItem keeps
                        // the value set when the entity was materialised.
                        if (__Result.Any())
                            _Qutoation.QuotationItem = __Result;
                        
                        _Quotation = _Qutoation;
                    }

                    return _Quotation;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
        
        /// <summary>
        /// Looks up a quotation by its Number rather than its id. It follows the same loop, item
        /// loading and catch-all null as the method above.
        /// </summary>
        public async Task<Quotation?> GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationNumber(object id)
        {
            try
            {
                Quotation _Quotation = new Quotation();
                // The inner join to FMK.ExtraData, filtered on the DsQuotation entity type, leaves
                // out quotations that have no ExtraData row, and the row's Note becomes
                // Description. TOP (100) PERCENT keeps every matching row.
                IEnumerable<Quotation> _QuotationResult = await DapperEntities.ReturnListQuery<Quotation>("SELECT TOP (100) PERCENT SLS.Quotation.QuotationId, SLS.Quotation.CustomerPartyRef, SLS.Quotation.CustomerRealName, SLS.Quotation.CustomerRealName_En, SLS.Quotation.SaleTypeRef, SLS.Quotation.PartyAddressRef, SLS.Quotation.Number, SLS.Quotation.Date, SLS.Quotation.ExpirationDate, SLS.Quotation.CurrencyRef, SLS.Quotation.DeliveryLocationRef, SLS.Quotation.Price, SLS.Quotation.PriceInBaseCurrency, SLS.Quotation.Discount, SLS.Quotation.DiscountInBaseCurrency, SLS.Quotation.Addition, SLS.Quotation.AdditionInBaseCurrency, SLS.Quotation.Tax, SLS.Quotation.TaxInBaseCurrency, SLS.Quotation.Duty, SLS.Quotation.DutyInBaseCurrency, SLS.Quotation.AdditionFactor_VatEffective, SLS.Quotation.AdditionFactorInBaseCurrency_VatEffective, SLS.Quotation.AdditionFactor_VatIneffective, SLS.Quotation.AdditionFactorInBaseCurrency_VatIneffective, SLS.Quotation.NetPriceInBaseCurrency, SLS.Quotation.Rate, SLS.Quotation.Version, SLS.Quotation.Creator, SLS.Quotation.CreationDate, SLS.Quotation.LastModifier, SLS.Quotation.LastModificationDate, SLS.Quotation.Closed, SLS.Quotation.FiscalYearRef, SLS.Quotation.ReceiptRef, SLS.Quotation.PaymentRef, SLS.Quotation.Guid, SLS.Quotation.NetPrice, FMK.ExtraData.Note AS Description FROM SLS.Quotation INNER JOIN FMK.ExtraData ON SLS.Quotation.QuotationId = FMK.ExtraData.EntityRef WHERE (SLS.Quotation.Number = @Number) AND (FMK.ExtraData.EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation') ORDER BY SLS.Quotation.QuotationId DESC",__connectionstring, new { Number = id?.ToString() });
                var _Result = _QuotationResult.ToList();
                if (_Result.Any())
                {
                    // When several quotations share the number, they arrive in descending id order
                    // and the loop keeps the last. For example, matches 42 and 17 return quotation
                    // 17 with its items.
                    foreach (var _QuotationItem in _Result)
                    {
                        Quotation _Qutoation = new Quotation();
                        _Qutoation = _QuotationItem;
                        IEnumerable<QuotationItem> _QuotationItemResult = await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _QuotationItem.QuotationId.ToString() + "' order by QuotationItemID desc",__connectionstring);
                        var __Result = _QuotationItemResult.ToList();
                        if (__Result.Any())
                            _Qutoation.QuotationItem = __Result;
                        
                        _Quotation = _Qutoation;
                    }

                    return _Quotation;
                }
                else
                    return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Looks up a quotation by id on one dedicated connection that is opened once, used for
        /// both queries, and disposed in the finally block. A missing quotation returns null, while
        /// any failure is rethrown as a new Exception whose message names this method and includes
        /// the original message.
        /// </summary>
        public async Task<Quotation?> GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId(object id)
        {
            try
            {
                SqlConnection _con = new SqlConnection(Connection.SepiNornevel());
                try
                {
                    // A new SqlConnection starts out closed, so this opens it before the two
                    // queries share it.
                    if (_con.State == System.Data.ConnectionState.Closed)
                        await _con.OpenAsync();
                    
                    // A left join is used here, so a quotation without an ExtraData note is still
                    // returned, with a null Description.
                    Quotation _quotation_ = await _con.QueryFirstOrDefaultAsync<Quotation>("SELECT TOP (1) q.QuotationId, q.CustomerPartyRef, q.SaleTypeRef, q.PartyAddressRef, q.Number, q.Date, q.ExpirationDate, q.CurrencyRef, q.DeliveryLocationRef, q.Price, q.PriceInBaseCurrency, q.Discount, q.DiscountInBaseCurrency, q.Addition, q.AdditionInBaseCurrency, q.Tax, q.TaxInBaseCurrency, q.Duty, q.DutyInBaseCurrency, q.NetPriceInBaseCurrency, q.Rate, q.Version, q.Creator, q.CreationDate, q.LastModifier, q.LastModificationDate, q.Closed, q.FiscalYearRef, q.ReceiptRef, q.PaymentRef, q.CustomerRealName, q.CustomerRealName_En, q.Guid, q.AdditionFactor_VatEffective, q.AdditionFactorInBaseCurrency_VatEffective, q.AdditionFactor_VatIneffective, q.AdditionFactorInBaseCurrency_VatIneffective, q.NetPrice, ed.Note AS Description FROM SLS.Quotation AS q LEFT OUTER JOIN FMK.ExtraData AS ed ON q.QuotationId = ed.EntityRef AND ed.EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation' WHERE (q.QuotationId = @QuotationId)", new { QuotationId = id });
                    
                    if (_quotation_ != null)
                    {
                        // This items query uses the same id parameter as the header query rather
                        // than the loaded QuotationId.
                        IEnumerable<QuotationItem> _QuotationItemResult = await _con.QueryAsync<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = @QuotationId ORDER BY QuotationItemID desc", new { QuotationId = id });
                        // Items are assigned even when none exist, so callers of this method get
                        // an empty list, where the other two methods leave the property untouched.
                        _quotation_.QuotationItem = _QuotationItemResult.ToList();
                        
                        return _quotation_;
                    }
                    
                    return null;
                }
                finally
                {
                    // Disposing in finally releases the connection on the found, not-found and
                    // exception paths before any exception reaches the outer catch.
                    if (_con != null)
                        await _con.DisposeAsync();
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Application Error : ON GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId " + ex.Message);
            }
        }

    }
}
