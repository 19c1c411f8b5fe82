/*
 * Reads sales invoices and their line items from the SLS schema with Dapper. The list methods each
 * run one query through DapperEntities.ReturnListQuery with the shared __connectionstring, and
 * return a list that is empty when no rows match. The two methods that return invoices with items
 * load the invoices first. They then fill each invoice's InvoiceItem with a second query keyed on
 * that invoice's id. The by-id lookup is synchronous and builds its own SqlConnection, and its
 * joins add the customer code, a note and item and stock labels.
 */
using Dapper;
using Microsoft.AspNetCore.Http.HttpResults;
using Newtonsoft.Json.Linq;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using System.Data.SqlClient;
using static System.String;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// بدست اوردن لیست فاکتور فروش
        /// </summary>

        public async Task<List<Invoice>> GetInvoice()
        {
            var _list = await DapperEntities.ReturnListQuery<Invoice>("SELECT * FROM SLS.Invoice", __connectionstring);
            var list = _list.ToList();
            // When the query returns rows the materialized list is passed through; otherwise a
            // fresh empty list is returned.
            return list.Any() ? list : new List<Invoice>();
        }
        public async Task<List<Invoice>> GetInvoiceByDate(DateTime? str,DateTime? end)
        {
            // A null start becomes 1900-01-01, so only the end bounds the range. The end is passed
            // as given, and in SQL a BETWEEN against NULL is never true, so a null end matches no
            // rows.
            var _list = await DapperEntities.ReturnListQuery<Invoice>("SELECT * FROM SLS.Invoice Where Date BETWEEN @StartDate AND @EndDate", __connectionstring, new { StartDate = str ?? new DateTime(1900, 1, 1), EndDate = end });
            var list = _list.ToList();
            return list.Any() ? list : new List<Invoice>();
        }
        public async Task<List<Invoice>> GetInvoiceLimited(int limited,int page)
        {

            // Rows are numbered 1, 2, 3 and so on in InvoiceId order, and the outer query keeps
            // RowNum from limited to page inclusive. For example, limited = 11 and page = 20
            // returns the 11th through 20th invoices. The two integers are placed directly into
            // the SQL text.
            var _list = await DapperEntities.ReturnListQuery<Invoice>("WITH NumberedRows AS ( " +
            "SELECT " +
            "ROW_NUMBER() OVER (ORDER BY SLS.Invoice.InvoiceId) AS RowNum, * FROM SLS.Invoice" +
            " ) " +
            "SELECT * FROM NumberedRows WHERE RowNum BETWEEN "+limited.ToString()+ " AND "+ page.ToString() + "", __connectionstring);
            var list = _list.ToList();
            return list.Any() ? list : new List<Invoice>();
        }
        public async Task<List<Invoice>> GetInvoiceInvoiceItemByCustomerRef(object id)
        {
            // Ls is returned on both paths, so the caller gets an empty list when the customer has
            // no invoices.
            var Ls = new List<Invoice>();
            // The id is sent as a string, and a null id becomes a NULL parameter, which matches no
            // row under "=". Invoices come back newest InvoiceId first.
            var _list = await DapperEntities.ReturnListQuery<Invoice>("SELECT * FROM SLS.Invoice Where CustomerPartyRef = @CustomerPartyRef order by InvoiceId desc", __connectionstring, new { CustomerPartyRef = id?.ToString() });
            var list = _list.ToList();
            if (list.Any())
            {
                foreach (var item in list)
                {
                    var _Invoice = new Invoice();
                    // This replaces the new Invoice with the row object itself, so the items are
                    // attached to the instance that the query returned.
                    _Invoice = item;
                    // One extra round trip is made per invoice, so a customer with 50 invoices
                    // costs 51 queries. Items are ordered by descending InvoiceItemID.
                    var _Invoicelist = await DapperEntities.ReturnListQuery<InvoiceItem>("SELECT * FROM SLS.InvoiceItem Where InvoiceRef = '" + item.InvoiceId.ToString() + "' order by InvoiceItemID desc", __connectionstring);
                    var Listlist = _Invoicelist.ToList();
                    if (Listlist.Any())
                    {
                        // When an invoice has no items, InvoiceItem keeps whatever value the
                        // Invoice model gives it by default.
                        _Invoice.InvoiceItem = Listlist;
                    }
                    Ls.Add(_Invoice);
                }
                return Ls;
            }
            return Ls;
        }
        public Invoice GetInvoiceInvoiceItemByInvoiceRef(object id)
        {
            try
            {
                // This connection is used only for the item query below.
                var connection = new SqlConnection(Connection.SepiNornevel());
                var invoice = new Invoice();

                // The inner joins to GNR.Party and ACC.DL mean an invoice whose customer has no
                // party or DL row is not found. ExtraData is left-joined, but the WHERE test on
                // its EntityTypeName also drops invoices without a matching ExtraData row.
                // CustomerPartyCode and Description come from those joins.
                var IvoiceSql = "SELECT TOP (100) PERCENT SLS.Invoice.InvoiceId, SLS.Invoice.QuotationRef, SLS.Invoice.OrderRef, SLS.Invoice.CustomerPartyRef, SLS.Invoice.CustomerRealName, " +
                          "SLS.Invoice.CustomerRealName_En, SLS.Invoice.SaleTypeRef, SLS.Invoice.PartyAddressRef, SLS.Invoice.Number, SLS.Invoice.Date, " +
                          "SLS.Invoice.CurrencyRef, SLS.Invoice.SLRef, SLS.Invoice.DeliveryLocationRef, SLS.Invoice.State, SLS.Invoice.Price, " +
                          "SLS.Invoice.PriceInBaseCurrency, SLS.Invoice.Discount, SLS.Invoice.DiscountInBaseCurrency, SLS.Invoice.Addition, " +
                          "SLS.Invoice.AdditionInBaseCurrency, SLS.Invoice.Tax, SLS.Invoice.TaxInBaseCurrency, SLS.Invoice.Duty, SLS.Invoice.DutyInBaseCurrency, " +
                          "SLS.Invoice.AdditionFactor_VatEffective, SLS.Invoice.AdditionFactorInBaseCurrency_VatEffective, SLS.Invoice.AdditionFactor_VatIneffective, " +
                          "SLS.Invoice.AdditionFactorInBaseCurrency_VatIneffective, SLS.Invoice.NetPriceInBaseCurrency, SLS.Invoice.Rate, SLS.Invoice.Version, " +
                          "SLS.Invoice.Creator, SLS.Invoice.CreationDate, SLS.Invoice.LastModifier, SLS.Invoice.LastModificationDate, SLS.Invoice.FiscalYearRef, " +
                          "SLS.Invoice.VoucherRef, SLS.Invoice.AgreementRef, SLS.Invoice.ShouldControlCustomerCredit, SLS.Invoice.Guid, SLS.Invoice.BaseOnInventoryDelivery, " +
                          "SLS.Invoice.NetPrice, ACC.DL.Code AS CustomerPartyCode, FMK.ExtraData.Note AS Description FROM SLS.Invoice INNER JOIN " +
                          "GNR.Party ON SLS.Invoice.CustomerPartyRef = GNR.Party.PartyId INNER JOIN " +
                          "ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN " +
                          "FMK.ExtraData ON SLS.Invoice.InvoiceId = FMK.ExtraData.EntityRef " +
                          "WHERE (SLS.Invoice.InvoiceId = @InvoiceId) AND (FMK.ExtraData.EntityTypeName = N'SG.Sales.InvoiceManagement.Common.DsInvoice') " +
                          "ORDER BY SLS.Invoice.InvoiceId DESC";

                // QueryFirstOrDefault yields the first row in the query's order, or null when none
                // match, which leads to the null return below.
                var _IvoiceSql = sql.QueryFirstOrDefault<Invoice>(IvoiceSql, new { InvoiceId = id });

                if (_IvoiceSql != null)
                {
                    invoice = _IvoiceSql;

                    // Left joins keep items whose ItemRef or StockRef has no matching INV row, and
                    // for those the title and code columns come back null.
                    var ItemSql = "SELECT TOP (100) PERCENT SLS.InvoiceItem.InvoiceItemID, SLS.InvoiceItem.InvoiceRef, SLS.InvoiceItem.RowID, SLS.InvoiceItem.ItemRef, SLS.InvoiceItem.StockRef, SLS.InvoiceItem.Quantity, " +
                              "SLS.InvoiceItem.SecondaryQuantity, SLS.InvoiceItem.Fee, SLS.InvoiceItem.TracingRef, SLS.InvoiceItem.Price, SLS.InvoiceItem.PriceInBaseCurrency, SLS.InvoiceItem.Discount, SLS.InvoiceItem.DiscountInBaseCurrency, " +
                              "SLS.InvoiceItem.PriceInfoDiscountRate, SLS.InvoiceItem.CustomerDiscountRate, SLS.InvoiceItem.Addition, SLS.InvoiceItem.AdditionInBaseCurrency, SLS.InvoiceItem.Tax, SLS.InvoiceItem.TaxInBaseCurrency, " +
                              "SLS.InvoiceItem.Duty, SLS.InvoiceItem.DutyInBaseCurrency, SLS.InvoiceItem.NetPriceInBaseCurrency, SLS.InvoiceItem.Rate, SLS.InvoiceItem.QuotationItemRef, SLS.InvoiceItem.Description, " +
                              "SLS.InvoiceItem.Description_En, SLS.InvoiceItem.DiscountInvoiceItemRef, SLS.InvoiceItem.PriceInfoPriceDiscount, SLS.InvoiceItem.PriceInfoPercentDiscount, SLS.InvoiceItem.CustomerDiscount, " +
                              "SLS.InvoiceItem.ProductPackRef, SLS.InvoiceItem.ProductPackQuantity, SLS.InvoiceItem.AggregateAmountDiscountRate, SLS.InvoiceItem.AggregateAmountPriceDiscount, " +
                              "SLS.InvoiceItem.AggregateAmountPercentDiscount, SLS.InvoiceItem.AdditionFactor_VatEffective, SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatEffective, SLS.InvoiceItem.AdditionFactor_VatIneffective, " +
                              "SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatIneffective, SLS.InvoiceItem.OrderItemRef, SLS.InvoiceItem.NetPrice, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode, " +
                              "INV.Item.Title AS ItemTitle, INV.Item.Code AS ItemCode FROM SLS.InvoiceItem LEFT OUTER JOIN " +
                              "INV.Item ON SLS.InvoiceItem.ItemRef = INV.Item.ItemID AND SLS.InvoiceItem.ItemRef = INV.Item.ItemID LEFT OUTER JOIN " +
                              "INV.Stock ON SLS.InvoiceItem.StockRef = INV.Stock.StockID " +
                              "WHERE (SLS.InvoiceItem.InvoiceRef = @InvoiceId) " +
                              "ORDER BY SLS.InvoiceItem.InvoiceItemID DESC";

                    var InvoiceItemsList = connection.Query<InvoiceItem>(ItemSql, new { InvoiceId = id }).ToList();

                    if (InvoiceItemsList.Any())
                    {
                        invoice.InvoiceItem = InvoiceItemsList;
                    }

                    return invoice;
                }

                // A null result means that no invoice matched the id under the joins and filter
                // above.
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, including a SQL error, is rethrown as a plain Exception carrying
                // only the prefixed message; the original exception is not attached as the inner
                // exception.
                throw new Exception("Application Error : " + ex.Message);
            }
        }
    }
}
