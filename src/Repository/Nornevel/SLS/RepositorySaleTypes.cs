/*
 * Reads sale types from SLS.SaleType and looks up the sale type title linked to one invoice or one
 * quotation. The list query goes through DapperEntities with a connection string fetched per call,
 * while both title lookups share the one SqlConnection field created with each instance and run
 * synchronously.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using System.Data.SqlClient;
using System.Net.NetworkInformation;

namespace LorviVan.Repository.Nornevel.SLS
{
    public class RepositorySaleTypes
    {
        /// <summary>
        /// Created with each repository instance and shared by the two title lookups below.
        /// </summary>
        SqlConnection con = new SqlConnection(LorviVan.Database.Connection.SepiNornevel());
        public async Task<List<SaleType>> GetSaleType()
        {
            var result = await DapperEntities.ReturnListQuery<SaleType>(@"SELECT [SaleTypeId]
      ,[Number]
      ,[Title]
      ,[Title_En]
      ,[SaleTypeMarket]
      ,[PartSalesSLRef]
      ,[ServiceSalesSLRef]
      ,[PartSalesReturnSLRef]
      ,[ServiceSalesReturnSLRef]
      ,[PartSalesDiscountSLRef]
      ,[ServiceSalesDiscountSLRef]
      ,[SalesAdditionSLRef]
      ,[Version]
      ,[Creator]
      ,[CreationDate]
      ,[LastModifier]
      ,[LastModificationDate]
  FROM [SLS].[SaleType] order by SaleTypeId desc", Connection.SepiNornevel(), null);
            var Data = result.ToList();
            // Rows come newest first by SaleTypeId; no rows give an empty list.
            return Data.Any() ? Data : new List<SaleType>();
        }

        public string GetInvoiceSaleTypes(int id)
        {

            string q = "SELECT SLS.SaleType.Title FROM SLS.Invoice INNER JOIN SLS.SaleType ON SLS.Invoice.SaleTypeRef = SLS.SaleType.SaleTypeId AND SLS.Invoice.SaleTypeRef = SLS.SaleType.SaleTypeId WHERE (SLS.Invoice.InvoiceId = @id)";
            // Joins the invoice to its sale type by SaleTypeRef; an unknown invoice id, or one
            // with no matching sale type, gives null, and only the first title is returned.
            var sql2 = con.QueryFirstOrDefault<string>(q, new { id });
            if (sql2 != null)
            {
                return sql2;
            }
            else
            {
                return null;
            }
        }

        public string GetQuotationSaleTypes(int id)
        {

            string q = "SELECT SLS.SaleType.Title FROM SLS.Quotation INNER JOIN SLS.SaleType ON SLS.Quotation.SaleTypeRef = SLS.SaleType.SaleTypeId WHERE (SLS.Quotation.QuotationId = @id)";
            var sql2 = con.QueryFirstOrDefault<string>(q, new { id });
            if (sql2 != null)
            {
                return sql2;
            }
            else
            {
                return null;
            }
        }
    }
}
