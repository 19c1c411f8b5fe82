/*
 * Loads quotation headers from SLS.Quotation and attaches their line items from SLS.QuotationItem,
 * ordered newest first by QuotationItemID. One lookup opens its own SqlConnection and joins
 * FMK.ExtraData in a single header query. The others go through DapperEntities with the shared
 * __connectionstring and run one header query plus one item query per header. Note text for a
 * quotation comes from FMK.ExtraData rows with the quotation's entity type name. GetRow and
 * GetItemId read single scalar values, and GetRow brackets its table and column names through
 * QuoteIdentifier.
 */
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using System.Formats.Asn1;
using LorviVan.Helper;
using Dapper;
using System.Data;
using Microsoft.AspNetCore.Mvc;
using PuppeteerSharp;
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using LorviVan.ViewModels;
using System.Net.WebSockets;
using Microsoft.AspNetCore.SignalR.Protocol;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        /// <summary>
        /// Looks up a quotation by Number and returns it with all its items and its ExtraData note
        /// as Description, or null when no quotation matches. The header and the item queries share
        /// one open connection, which is disposed when the method ends.
        /// </summary>
        public async Task<Quotation?> GetQuotationQuotationItemByQuotationRefForInvoiceByNumber(object id)
        {
            try
            {
                await using var _con = new SqlConnection(Connection.SepiNornevel());
                {
                    // A newly constructed SqlConnection is Closed, so in practice this always
                    // opens it.
                    if (_con.State == ConnectionState.Closed)
                    {
                        await _con.OpenAsync();
                    }
                    // The EntityTypeName test sits in the ON clause of the left join, so a
                    // quotation with no note still comes back, with Description null.
                    var _quotation = await _con.QueryFirstOrDefaultAsync<Quotation>(@"SELECT        TOP (1) q.QuotationId, q.CustomerPartyRef, q.SaleTypeRef, 
                                                                                        q.PartyAddressRef, q.Number, q.Date, q.ExpirationDate, q.CurrencyRef, q.DeliveryLocationRef, 
                                                                                           q.Price, q.PriceInBaseCurrency, q.Discount, q.DiscountInBaseCurrency, q.Addition, q.AdditionInBaseCurrency, 
                                                                                              q.Tax, q.TaxInBaseCurrency, q.Duty, q.DutyInBaseCurrency, q.NetPriceInBaseCurrency, q.Rate, q.Version, q.Creator, 
                                                                                              q.CreationDate, q.LastModifier, q.LastModificationDate, q.Closed, q.FiscalYearRef, q.ReceiptRef, q.PaymentRef, 
                                                                                              q.CustomerRealName, q.CustomerRealName_En, q.Guid, q.AdditionFactor_VatEffective, 
                                                                                              q.AdditionFactorInBaseCurrency_VatEffective, q.AdditionFactor_VatIneffective, 
                                                                                              q.AdditionFactorInBaseCurrency_VatIneffective, q.NetPrice,ed.Note AS [Description]
                                                                                         FROM            SLS.Quotation AS q LEFT OUTER JOIN
                                                                                              FMK.ExtraData AS ed ON q.QuotationId = ed.EntityRef AND ed.EntityTypeName = 'SG.Sales.InvoiceManagement.Common.DsQuotation' WHERE (q.Number =@Number)", new { Number = id });

                    if (_quotation != null)
                    {
                        // Items are keyed by the header's QuotationId, so this runs only after a
                        // header was found.
                        var _items = await _con.QueryAsync<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = @QuotationId ORDER BY QuotationItemID desc", new { QuotationId = _quotation.QuotationId });
                        _quotation.QuotationItem = _items.ToList();
                        return _quotation;
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                // Connection, SQL or mapping failures are all rethrown as a plain Exception
                // carrying only the original message, without the inner exception.
                throw new Exception("Application Error : ON GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId " + e.Message);

            }
        }
        /// <summary>
        /// Returns every quotation with the given SaleTypeRef, highest QuotationId first, each with
        /// its items, or an empty list when none match. The id is sent as its string form, so a
        /// null id becomes a null parameter, which equals no row.
        /// </summary>
        public async Task<List<Quotation>> GetQuotationQuotationItemBySaleTypeRef(object id)
        {
            List<Quotation> _returnItem = new List<Quotation>();

            var _Quotations = (await DapperEntities.ReturnListQuery<Quotation>("SELECT * FROM SLS.Quotation Where SaleTypeRef = @SaleTypeRef order by QuotationId desc", __connectionstring, new { SaleTypeRef = id?.ToString() })).ToList();

            if (!_Quotations.Any())
            {
                return _returnItem;
            }
            foreach (var _items in _Quotations)
            {
                Quotation _Quotation = new Quotation();
                // The new Quotation above is discarded; items are attached to the instance
                // returned by the header query.
                _Quotation = _items;

                // One extra query per header, so ten headers cost eleven round trips.
                var values = (await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _items.QuotationId.ToString() + "' order by QuotationItemID desc", __connectionstring)).ToList();

                // A quotation without items keeps the QuotationItem value the Quotation type gives
                // by default.
                if (values.Any())
                {
                    _Quotation.QuotationItem = values;
                }
                _returnItem.Add(_Quotation);
            }
            return _returnItem;
        }
        /// <summary>
        /// Returns from inside the first loop pass, so only the quotation with the highest
        /// QuotationId among those sharing this Number is returned, or null when none match.
        /// </summary>
        public async Task<GetQuotationQuotationItemByNumber?> GetQuotationQuotationItemByNumber(string id)
        {
            var values = await DapperEntities.ReturnListQuery<Quotation>("SELECT * FROM SLS.Quotation Where Number = @Number order by QuotationId desc", __connectionstring, new { Number = id });
            if (values.Any())
            {
                foreach (var _items in values)
                {
                    GetQuotationQuotationItemByNumber _Quotation = new GetQuotationQuotationItemByNumber();
                    // The view model is filled from the header's properties by
                    // ObjectToObject.GetPropertiesFrom, replacing the instance created above.
                    _Quotation = ObjectToObject<GetQuotationQuotationItemByNumber>.GetPropertiesFrom(_items);

                    var _GiveValues = (await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _items.QuotationId.ToString() + "' order by QuotationItemID desc", __connectionstring)).ToList();

                    if (_GiveValues.Any())
                    {
                        _Quotation.QuotationItem = _GiveValues;
                    }

                    // This reads the first matching note synchronously inside the async method,
                    // and its result becomes Description even when no note row exists.
                    var extraData = DapperEntities.ExecuteReturnScalar<string>("SELECT TOP(1) [Note] FROM [FMK].[ExtraData] WHERE [EntityTypeName] = 'SG.Sales.InvoiceManagement.Common.DsQuotation' and [EntityRef] = " + _items.QuotationId + ";", __connectionstring);
                    _Quotation.Description = extraData;
                    return _Quotation;
                }
            }

            return null;
        }
        /// <summary>
        /// Same header-then-items pattern as the SaleTypeRef lookup, filtered on FiscalYearRef; an
        /// empty list comes back when nothing matches.
        /// </summary>
        public async Task<List<Quotation>> GetQuotationQuotationItemByFiscalYearRef(object id)
        {
            List<Quotation> _returnItem = new List<Quotation>();
            var _Quotations = (await DapperEntities.ReturnListQuery<Quotation>("SELECT * FROM SLS.Quotation Where FiscalYearRef  = @FiscalYearRef order by QuotationId desc", __connectionstring, new { FiscalYearRef = id?.ToString() })).ToList();
            if (!_Quotations.Any())
            {
                return _returnItem;
            }
            foreach (var _items in _Quotations)
            {
                Quotation _Quotation = new Quotation();
                _Quotation = _items;

                var _GiveValues = (await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _items.QuotationId.ToString() + "' order by QuotationItemID desc", __connectionstring)).ToList();

                if (_GiveValues.Any())
                {
                    _Quotation.QuotationItem = _GiveValues;
                }
                _returnItem.Add(_Quotation);
            }
            return _returnItem;
        }
        /// <summary>
        /// Filters on Closed using the string form of id, so passing the bool true sends "True".
        /// </summary>
        public async Task<List<Quotation>> GetQuotationQuotationItemByClosed(object id)
        {
            List<Quotation> _returnItem = new List<Quotation>();
            var _Quotations = (await DapperEntities.ReturnListQuery<Quotation>("SELECT * FROM SLS.Quotation Where Closed  = @Closed order by QuotationId desc", __connectionstring, new { Closed = id?.ToString() })).ToList();
            if (!_Quotations.Any())
            {
                return _returnItem;
            }
            foreach (var _items in _Quotations)
            {
                Quotation _Quotation = new Quotation();
                _Quotation = _items;

                var values = (await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = '" + _items.QuotationId.ToString() + "' order by QuotationItemID desc", __connectionstring)).ToList();

                if (values.Any())
                {
                    _Quotation.QuotationItem = values;
                }
                _returnItem.Add(_Quotation);
            }
            return _returnItem;
        }

        /// <summary>
        /// Returns the highest RowID in the given table whose column equals idd, or 1 when the
        /// scalar comes back null. For example, rows with RowID 3 and 7 matching idd 5 give 7. A
        /// null idd becomes the literal '' in the query.
        /// </summary>
        public int GetRow(string tables,string colums,int? idd)
        {
            object _getrow = DapperEntities.ExecuteReturnScalar<object>("SELECT TOP(1) RowID"+
                                                            " FROM " + QuoteIdentifier(tables) +
                                                            " WHERE (" + QuoteIdentifier(colums) + " = '" + idd + "') ORDER BY RowID DESC", __connectionstring);

            // int.Parse throws if the returned RowID text is not an integer.
            return int.Parse(_getrow?.ToString() ?? "1");
        }
        /// <summary>
        /// Brackets each dot-separated part of a name, first trimming spaces and existing brackets
        /// and doubling any inner ']'. "SLS.Quotation" becomes "[SLS].[Quotation]", "[dbo].Item"
        /// becomes "[dbo].[Item]", "a]b" becomes "[a]]b]" and null becomes "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return string.Join(".", (name ?? string.Empty).Split('.')
                .Select(part => "[" + part.Trim().TrimStart('[').TrimEnd(']').Replace("]", "]]") + "]"));
        }
        /// <summary>
        /// The query looks up ItemID by ItemID itself, so on a match this returns the ItemID value
        /// stored for itemCode, parsed as an int.
        /// </summary>
        public int GetItemId(string itemCode)
        {
            object _getrow = DapperEntities.ExecuteReturnScalar<object>("SELECT [ItemID] FROM [INV].[Item] Where [ItemID] = @ItemID", __connectionstring, new { ItemID = itemCode });

            // Returns 0 when no item has this ItemID.
            return int.Parse(_getrow?.ToString() ?? "0");
        }
    }
}
