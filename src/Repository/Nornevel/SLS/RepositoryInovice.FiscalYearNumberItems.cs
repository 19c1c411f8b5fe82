/*
 * Reads sales invoices and their line items from the SLS schema, and works out the next invoice
 * number for a fiscal year. Both invoice readers follow one pattern. They fetch the matching
 * SLS.Invoice rows, highest InvoiceId first, then run one item query per invoice and attach a
 * non-empty result to that invoice's InvoiceItem property. The lookup by number first reads the
 * newest FMK.Version row to choose which header column set to select. It also adds the customer's
 * DL code and an ExtraData note to headers, and item and stock codes and titles to items. The
 * numbering helpers take a table name from the caller and return the highest Number in the fiscal
 * year plus one, or 1 when that year has none.
 */
using Dapper;
using System.Data.SqlClient;
using Newtonsoft.Json;
using LorviVan.Database;
using LorviVan.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using static LorviVan.Controllers.GetVersionController;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Returns the invoices whose FiscalYearRef equals id, ordered by descending InvoiceId,
        /// each with its plain item rows attached; item and stock titles are not joined in here.
        /// </summary>
        public async System.Threading.Tasks.Task<List<Model.Nornevel.Invoice>> GetInvoiceInvoiceItemByFiscalYearsRef(object id)
        {
            List<Model.Nornevel.Invoice> OutPut = new List<Model.Nornevel.Invoice>();

            // The fiscal year arrives as an object and is bound as its string form; ToList gives
            // one list that both the Any check and the loop read.
            var __List = await DapperEntities.ReturnListQuery<Model.Nornevel.Invoice>("SELECT * FROM SLS.Invoice Where FiscalYearRef = @id order by InvoiceId desc", __connectionstring, new { id = id?.ToString() });
            var __ListItem = __List.ToList();
            // With no headers there is nothing to load items for, so the empty OutPut is returned
            // at once.
            if (!__ListItem.Any())
                return OutPut;
            foreach (var ite in __ListItem)
            {
                // The fresh Invoice is replaced by the queried row on the next line, so OutPut
                // receives the same instances the header query produced, now carrying their items.
                Model.Nornevel.Invoice __Invoice = new Model.Nornevel.Invoice();
                __Invoice = ite;

                // One more round trip per header: a fiscal year with 20 invoices costs 21 queries.
                // InvoiceId is written into the text as a quoted literal and compared with
                // InvoiceRef.
                var __InvoiceList = await DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT InvoiceItemID, InvoiceRef, RowID, ItemRef, StockRef, Quantity, SecondaryQuantity, Fee, TracingRef, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, PriceInfoDiscountRate, CustomerDiscountRate, Addition, AdditionInBaseCurrency, Tax, TaxInBaseCurrency, Duty, DutyInBaseCurrency, NetPriceInBaseCurrency, Rate, QuotationItemRef, Description, Description_En, DiscountInvoiceItemRef, PriceInfoPriceDiscount, PriceInfoPercentDiscount, CustomerDiscount, ProductPackRef, ProductPackQuantity, AggregateAmountDiscountRate, AggregateAmountPriceDiscount, AggregateAmountPercentDiscount, AdditionFactor_VatEffective, AdditionFactorInBaseCurrency_VatEffective, AdditionFactor_VatIneffective, AdditionFactorInBaseCurrency_VatIneffective, OrderItemRef,  NetPrice FROM SLS.InvoiceItem Where InvoiceRef = '" + ite.InvoiceId + "' order by InvoiceItemID desc", __connectionstring);
                var __InvoiceListItem = __InvoiceList.ToList();
                // Items are assigned only when at least one exists; an invoice without items keeps
                // whatever InvoiceItem value the header mapping left instead of an empty list set
                // here.
                if (__InvoiceListItem.Any())
                {
                    __Invoice.InvoiceItem = __InvoiceListItem;
                }
                OutPut.Add(__Invoice);
            }
            return OutPut;
        }
        /// <summary>
        /// Looks up invoices by Number and returns every match, highest InvoiceId first, since a
        /// number is not treated as unique (for example, it may repeat across fiscal years). Each
        /// header gets its items, with item and stock codes and titles.
        /// </summary>
        public async System.Threading.Tasks.Task<List<Model.Nornevel.Invoice>> GetInvoiceInvoiceItemByNumber(object id)
        {
            List<Model.Nornevel.Invoice> OutPut = new List<Model.Nornevel.Invoice>();
            // TOP (100) PERCENT returns every row, and ordering by CreationDate descending puts
            // the most recently created version first, which is the only row used.
            var query = "SELECT TOP (100) PERCENT Major, Minor, Build, Revision FROM FMK.Version ORDER BY CreationDate DESC";

            // Runs synchronously on the sql member, so this async method blocks while the version
            // is read.
            var versionRow = sql.QueryFirstOrDefault<ViewModelVerson>(query);
            var version = new Version(versionRow.Major, versionRow.Minor, versionRow.Build, versionRow.Revision);
            // Version 5.8.8.0 and later select SLS.Invoice.AgreementRef; older databases select
            // SLS.Invoice.Agreements instead, and the two branches differ only in that column.
            if (version >= new Version(5, 8, 8, 0))
            {
                // The filter on FMK.ExtraData.EntityTypeName sits in the join condition, so an
                // invoice with no matching ExtraData row is kept with a null Description. One
                // invoice with several ExtraData rows comes back once per row.
                var __List = "SELECT TOP (100) PERCENT SLS.Invoice.InvoiceId, SLS.Invoice.QuotationRef, SLS.Invoice.OrderRef, SLS.Invoice.CustomerPartyRef, "
                    + " SLS.Invoice.CustomerRealName, SLS.Invoice.CustomerRealName_En, SLS.Invoice.SaleTypeRef, SLS.Invoice.PartyAddressRef, "
                    + " SLS.Invoice.Number, SLS.Invoice.Date, SLS.Invoice.CurrencyRef, SLS.Invoice.SLRef, SLS.Invoice.DeliveryLocationRef, SLS.Invoice.State, "
                    + " SLS.Invoice.Price, SLS.Invoice.PriceInBaseCurrency, SLS.Invoice.Discount, SLS.Invoice.DiscountInBaseCurrency, SLS.Invoice.Addition, "
                    + " SLS.Invoice.AdditionInBaseCurrency, SLS.Invoice.Tax, SLS.Invoice.TaxInBaseCurrency, SLS.Invoice.Duty, SLS.Invoice.DutyInBaseCurrency, "
                    + " SLS.Invoice.AdditionFactor_VatEffective, SLS.Invoice.AdditionFactorInBaseCurrency_VatEffective, SLS.Invoice.AdditionFactor_VatIneffective, "
                    + " SLS.Invoice.AdditionFactorInBaseCurrency_VatIneffective, SLS.Invoice.NetPriceInBaseCurrency, SLS.Invoice.Rate, SLS.Invoice.Version, "
                    + " SLS.Invoice.Creator, SLS.Invoice.CreationDate, SLS.Invoice.LastModifier, SLS.Invoice.LastModificationDate, SLS.Invoice.FiscalYearRef, "
                    + " SLS.Invoice.VoucherRef, SLS.Invoice.AgreementRef, SLS.Invoice.ShouldControlCustomerCredit, SLS.Invoice.Guid, SLS.Invoice.BaseOnInventoryDelivery, "
                    + " SLS.Invoice.NetPrice, ACC.DL.Code AS CustomerPartyCode, FMK.ExtraData.Note AS Description "
                    + " FROM SLS.Invoice INNER JOIN "
                    + " GNR.Party ON SLS.Invoice.CustomerPartyRef = GNR.Party.PartyId INNER JOIN "
                    + " ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN "
                    + " FMK.ExtraData ON SLS.Invoice.InvoiceId = FMK.ExtraData.EntityRef AND (FMK.ExtraData.EntityTypeName = N'SG.Sales.InvoiceManagement.Common.DsInvoice') "
                    + " WHERE (SLS.Invoice.Number = @id) "
                    + " ORDER BY SLS.Invoice.InvoiceId DESC";

                // The header query runs synchronously with Number bound as @id. The inner joins to
                // GNR.Party and ACC.DL drop any invoice whose customer has no party row or no DL
                // row, and ACC.DL.Code is mapped as CustomerPartyCode.
                var __DpList = sql.Query<Model.Nornevel.Invoice>(__List, new { id = id?.ToString() }).ToList();

                // No matching number means no item queries and an empty result.
                if (!__DpList.Any())
                    return OutPut;
                foreach (var ite in __DpList)
                {
                    // As in the fiscal-year reader, the queried header instance itself receives
                    // the items.
                    Model.Nornevel.Invoice __Invoice = new Model.Nornevel.Invoice();
                    __Invoice = ite;

                    // Left joins keep every item row of the invoice; StockTitle, StockCode,
                    // ItemTitle and ItemCode come back null when ItemRef or StockRef has no match.
                    // Each header costs one further query.
                    var __InvoiceList = await DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT TOP (100) PERCENT SLS.InvoiceItem.InvoiceItemID, SLS.InvoiceItem.InvoiceRef, SLS.InvoiceItem.RowID, SLS.InvoiceItem.ItemRef, SLS.InvoiceItem.StockRef, "
                    + " SLS.InvoiceItem.Quantity, SLS.InvoiceItem.SecondaryQuantity, SLS.InvoiceItem.Fee, SLS.InvoiceItem.TracingRef, SLS.InvoiceItem.Price, "
                    + " SLS.InvoiceItem.PriceInBaseCurrency, SLS.InvoiceItem.Discount, SLS.InvoiceItem.DiscountInBaseCurrency, SLS.InvoiceItem.PriceInfoDiscountRate, "
                    + " SLS.InvoiceItem.CustomerDiscountRate, SLS.InvoiceItem.Addition, SLS.InvoiceItem.AdditionInBaseCurrency, SLS.InvoiceItem.Tax, "
                    + " SLS.InvoiceItem.TaxInBaseCurrency, SLS.InvoiceItem.Duty, SLS.InvoiceItem.DutyInBaseCurrency, SLS.InvoiceItem.NetPriceInBaseCurrency, SLS.InvoiceItem.Rate, "
                    + " SLS.InvoiceItem.QuotationItemRef, SLS.InvoiceItem.Description, SLS.InvoiceItem.Description_En, SLS.InvoiceItem.DiscountInvoiceItemRef, "
                    + " SLS.InvoiceItem.PriceInfoPriceDiscount, SLS.InvoiceItem.PriceInfoPercentDiscount, SLS.InvoiceItem.CustomerDiscount, SLS.InvoiceItem.ProductPackRef, "
                    + " SLS.InvoiceItem.ProductPackQuantity, SLS.InvoiceItem.AggregateAmountDiscountRate, SLS.InvoiceItem.AggregateAmountPriceDiscount, "
                    + " SLS.InvoiceItem.AggregateAmountPercentDiscount, SLS.InvoiceItem.AdditionFactor_VatEffective, SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatEffective, "
                    + " SLS.InvoiceItem.AdditionFactor_VatIneffective, SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatIneffective, SLS.InvoiceItem.OrderItemRef, "
                    + " SLS.InvoiceItem.NetPrice,INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode, INV.Item.Title AS ItemTitle, INV.Item.Code AS ItemCode "
                    + " FROM            SLS.InvoiceItem LEFT OUTER JOIN "
                    + "                          INV.Item ON SLS.InvoiceItem.ItemRef = INV.Item.ItemID AND SLS.InvoiceItem.ItemRef = INV.Item.ItemID LEFT OUTER JOIN "
                    + "                         INV.Stock ON SLS.InvoiceItem.StockRef = INV.Stock.StockID"
                    + "  WHERE        (SLS.InvoiceItem.InvoiceRef = '" + ite.InvoiceId + "') ORDER BY SLS.InvoiceItem.InvoiceItemID DESC", __connectionstring);
                    var __InvoiceListItem = __InvoiceList.ToList();
                    // An empty item result leaves the header's InvoiceItem untouched.
                    if (__InvoiceListItem.Any())
                    {
                        __Invoice.InvoiceItem = __InvoiceListItem;
                    }
                    // Headers are appended in the order of the header query, so OutPut keeps
                    // descending InvoiceId order.
                    OutPut.Add(__Invoice);
                }
            }
            else
            {
                // Older-schema branch, with the same header joins, item query and loop as above. A
                // change to any of these has to be made in both branches, or the two schema
                // versions return differently shaped results.
                var __List = "SELECT TOP (100) PERCENT SLS.Invoice.InvoiceId, SLS.Invoice.QuotationRef, SLS.Invoice.OrderRef, SLS.Invoice.CustomerPartyRef, "
                    + " SLS.Invoice.CustomerRealName, SLS.Invoice.CustomerRealName_En, SLS.Invoice.SaleTypeRef, SLS.Invoice.PartyAddressRef, "
                    + " SLS.Invoice.Number, SLS.Invoice.Date, SLS.Invoice.CurrencyRef, SLS.Invoice.SLRef, SLS.Invoice.DeliveryLocationRef, SLS.Invoice.State, "
                    + " SLS.Invoice.Price, SLS.Invoice.PriceInBaseCurrency, SLS.Invoice.Discount, SLS.Invoice.DiscountInBaseCurrency, SLS.Invoice.Addition, "
                    + " SLS.Invoice.AdditionInBaseCurrency, SLS.Invoice.Tax, SLS.Invoice.TaxInBaseCurrency, SLS.Invoice.Duty, SLS.Invoice.DutyInBaseCurrency, "
                    + " SLS.Invoice.AdditionFactor_VatEffective, SLS.Invoice.AdditionFactorInBaseCurrency_VatEffective, SLS.Invoice.AdditionFactor_VatIneffective, "
                    + " SLS.Invoice.AdditionFactorInBaseCurrency_VatIneffective, SLS.Invoice.NetPriceInBaseCurrency, SLS.Invoice.Rate, SLS.Invoice.Version, "
                    + " SLS.Invoice.Creator, SLS.Invoice.CreationDate, SLS.Invoice.LastModifier, SLS.Invoice.LastModificationDate, SLS.Invoice.FiscalYearRef, "
                    + " SLS.Invoice.VoucherRef, SLS.Invoice.Agreements, SLS.Invoice.ShouldControlCustomerCredit, SLS.Invoice.Guid, SLS.Invoice.BaseOnInventoryDelivery, "
                    + " SLS.Invoice.NetPrice, ACC.DL.Code AS CustomerPartyCode, FMK.ExtraData.Note AS Description "
                    + " FROM SLS.Invoice INNER JOIN "
                    + " GNR.Party ON SLS.Invoice.CustomerPartyRef = GNR.Party.PartyId INNER JOIN "
                    + " ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN "
                    + " FMK.ExtraData ON SLS.Invoice.InvoiceId = FMK.ExtraData.EntityRef AND (FMK.ExtraData.EntityTypeName = N'SG.Sales.InvoiceManagement.Common.DsInvoice') "
                    + " WHERE (SLS.Invoice.Number = @id) "
                    + " ORDER BY SLS.Invoice.InvoiceId DESC";

                // Same synchronous header read as the newer branch, with Number bound as @id.
                var __DpList = sql.Query<Model.Nornevel.Invoice>(__List, new { id = id?.ToString() }).ToList();

                // Early return with the empty list when no invoice has this number.
                if (!__DpList.Any())
                    return OutPut;
                foreach (var ite in __DpList)
                {
                    Model.Nornevel.Invoice __Invoice = new Model.Nornevel.Invoice();
                    __Invoice = ite;

                    // Same per-invoice item query with the item and stock left joins as the newer
                    // branch.
                    var __InvoiceList = await DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT TOP (100) PERCENT SLS.InvoiceItem.InvoiceItemID, SLS.InvoiceItem.InvoiceRef, SLS.InvoiceItem.RowID, SLS.InvoiceItem.ItemRef, SLS.InvoiceItem.StockRef, "
                    + " SLS.InvoiceItem.Quantity, SLS.InvoiceItem.SecondaryQuantity, SLS.InvoiceItem.Fee, SLS.InvoiceItem.TracingRef, SLS.InvoiceItem.Price, "
                    + " SLS.InvoiceItem.PriceInBaseCurrency, SLS.InvoiceItem.Discount, SLS.InvoiceItem.DiscountInBaseCurrency, SLS.InvoiceItem.PriceInfoDiscountRate, "
                    + " SLS.InvoiceItem.CustomerDiscountRate, SLS.InvoiceItem.Addition, SLS.InvoiceItem.AdditionInBaseCurrency, SLS.InvoiceItem.Tax, "
                    + " SLS.InvoiceItem.TaxInBaseCurrency, SLS.InvoiceItem.Duty, SLS.InvoiceItem.DutyInBaseCurrency, SLS.InvoiceItem.NetPriceInBaseCurrency, SLS.InvoiceItem.Rate, "
                    + " SLS.InvoiceItem.QuotationItemRef, SLS.InvoiceItem.Description, SLS.InvoiceItem.Description_En, SLS.InvoiceItem.DiscountInvoiceItemRef, "
                    + " SLS.InvoiceItem.PriceInfoPriceDiscount, SLS.InvoiceItem.PriceInfoPercentDiscount, SLS.InvoiceItem.CustomerDiscount, SLS.InvoiceItem.ProductPackRef, "
                    + " SLS.InvoiceItem.ProductPackQuantity, SLS.InvoiceItem.AggregateAmountDiscountRate, SLS.InvoiceItem.AggregateAmountPriceDiscount, "
                    + " SLS.InvoiceItem.AggregateAmountPercentDiscount, SLS.InvoiceItem.AdditionFactor_VatEffective, SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatEffective, "
                    + " SLS.InvoiceItem.AdditionFactor_VatIneffective, SLS.InvoiceItem.AdditionFactorInBaseCurrency_VatIneffective, SLS.InvoiceItem.OrderItemRef, "
                    + " SLS.InvoiceItem.NetPrice, INV.Stock.Title AS StockTitle, INV.Stock.Code AS StockCode, INV.Item.Title AS ItemTitle, INV.Item.Code AS ItemCode "
                    + " FROM            SLS.InvoiceItem LEFT OUTER JOIN "
                    + "                          INV.Item ON SLS.InvoiceItem.ItemRef = INV.Item.ItemID AND SLS.InvoiceItem.ItemRef = INV.Item.ItemID LEFT OUTER JOIN "
                    + "                         INV.Stock ON SLS.InvoiceItem.StockRef = INV.Stock.StockID"
                    + "  WHERE        (SLS.InvoiceItem.InvoiceRef = '" + ite.InvoiceId + "') ORDER BY SLS.InvoiceItem.InvoiceItemID DESC", __connectionstring);
                    var __InvoiceListItem = __InvoiceList.ToList();
                    // Only a non-empty item list is attached.
                    if (__InvoiceListItem.Any())
                    {
                        __Invoice.InvoiceItem = __InvoiceListItem;
                    }
                    OutPut.Add(__Invoice);
                }
            }
            // Reached after either branch has filled OutPut, or directly if the loop ran over
            // headers without adding any.
            return OutPut;
        }
        /// <summary>
        /// Returns the items of one invoice, highest InvoiceItemID first. The invoice id is bound
        /// as a parameter here, and no item or stock titles are joined in.
        /// </summary>
        public async System.Threading.Tasks.Task<List<Model.Nornevel.InvoiceItem>> GetInvoiceItemByInvoiceRef(object id)
        {
            var __List = await DapperEntities.ReturnListQuery<Model.Nornevel.InvoiceItem>("SELECT InvoiceItemID, InvoiceRef, RowID, ItemRef, StockRef, Quantity, SecondaryQuantity, Fee, TracingRef, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, PriceInfoDiscountRate, CustomerDiscountRate, Addition, AdditionInBaseCurrency, Tax, TaxInBaseCurrency, Duty, DutyInBaseCurrency, NetPriceInBaseCurrency, Rate, QuotationItemRef, Description, Description_En, DiscountInvoiceItemRef, PriceInfoPriceDiscount, PriceInfoPercentDiscount, CustomerDiscount, ProductPackRef, ProductPackQuantity, AggregateAmountDiscountRate, AggregateAmountPriceDiscount, AggregateAmountPercentDiscount, AdditionFactor_VatEffective, AdditionFactorInBaseCurrency_VatEffective, AdditionFactor_VatIneffective, AdditionFactorInBaseCurrency_VatIneffective, OrderItemRef,  NetPrice FROM SLS.InvoiceItem Where InvoiceRef = @id order by InvoiceItemID desc", __connectionstring, new { id = id?.ToString() });
            var __ListItem = __List.ToList();
            // An empty query result is replaced by a new empty list, so a successful call hands
            // the caller a list either way.
            if (__ListItem.Any())
                return __ListItem;
            return new List<Model.Nornevel.InvoiceItem>();
        }
        /// <summary>
        /// Gives the next Number for a fiscal year in the given table. The read runs on the
        /// caller's connection and inside its transaction, so rows that transaction has already
        /// written but not committed are counted. Any exception yields 0, which callers must read
        /// as failure because valid numbers start at 1.
        /// </summary>
        public Int32 GetNumberNoSaleType(string tables, string fiscalyears, SqlConnection con, System.Data.IDbTransaction transc)
        {
            try
            {
                // The table name is concatenated into the SQL because identifiers cannot be bound
                // as parameters; only the fiscal year is a parameter. Sorting Number descending
                // puts the highest first. QueryFirstOrDefault keeps just that row as a dynamic
                // object, or null when the year has none.
                var __MaxNumber = con.QueryFirstOrDefault("SELECT [Number] FROM " + tables + " Where [FiscalYearRef] = @fiscalyears ORDER BY [Number] Desc", new { fiscalyears }, transc);
                // No row means the fiscal year has no numbers yet, so numbering starts at 1.
                if (__MaxNumber != null)
                {

                    // Number goes through ToString and int.Parse. A highest Number of 41 gives 42;
                    // a value that does not parse as an int throws and ends in the 0 result.
                    return int.Parse(__MaxNumber.Number.ToString()) + 1;
                }
                else
                    return 1;
            }
            catch (Exception ex)
            {
                // Every failure ends here, whether a bad table name, a closed connection or a
                // failed parse; the caller gets 0 and no exception.
                return 0;
            };
        }
        /// <summary>
        /// Same numbering rule as GetNumberNoSaleType, but it runs through DapperEntities with the
        /// connection string, outside any caller transaction, and has no catch. Failures reach the
        /// caller instead of becoming 0.
        /// </summary>
        public Int32 GetNumberInventoryPurchaseInvoice(string tables, string fiscalyears)
        {
            // The result is treated as the Number value itself rather than as a row, and as null
            // when the fiscal year has no rows.
            var __DpNumber = DapperEntities.ExecuteReturnScalar<object>("SELECT [Number] FROM " + tables + " Where [FiscalYearRef] = @fiscalyears ORDER BY [Number] Desc", __connectionstring, new { fiscalyears });
            if (__DpNumber != null)
            {
                // With a highest Number of 7 the next is 8; a null result takes the else branch
                // and gives 1.
                return int.Parse(__DpNumber.ToString()) + 1;
            }
            else
                return 1;
        }
    }
}
