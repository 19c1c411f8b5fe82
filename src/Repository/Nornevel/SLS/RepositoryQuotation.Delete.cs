/*
 * Deletes one quotation by its id, then the quotation's item rows, then its extra-data rows, over
 * a single connection. Outcomes are reported as strings instead of exceptions: "Success", or text
 * starting with "Application Error :".
 */
using Dapper;
using System.Data.SqlClient;
using LorviVan.Extensions;
using LorviVan.ViewModels.Nornevel;
using static LorviVan.ViewModels.Nornevel.ViewModelQuotationDasht;
using LorviVan.ViewModels.Ixvira;
using System.Text.Json;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryQuotation
    {
        public string DeleteQuotationByQuotationRef(int? quotationId)
        {
            try
            {
                SqlConnection connection = new SqlConnection(__connectionstring);

                // A null quotationId is sent as NULL, and "= NULL" matches no row, so null input
                // returns the not-found message.
                var q = connection.QueryFirstOrDefault<ViewModelQuotation>("SELECT * FROM [SLS].[Quotation] WHERE QuotationId = @QuotationId", new { QuotationId = quotationId });

                if (q == null)
                    return "Application Error : QuotationRef Not Found";

                // A DELETE with no OUTPUT clause returns no result set, so ExecuteScalar gives
                // null here; any non-null value is treated as failure.
                var deleteQuotation_result = connection.ExecuteScalar<object>("DELETE FROM [SLS].[Quotation] WHERE QuotationId = @QuotationId", new { QuotationId = quotationId });

                if (deleteQuotation_result != null)
                {
                    return "Application Error : DeleteQuotationFailed";
                }


                var deleteQuotationItem_result = connection.ExecuteScalar("DELETE FROM [SLS].[QuotationItem] WHERE [SLS].[QuotationItem].[QuotationRef] = @QuotationId", new { QuotationId = quotationId });

                if (deleteQuotationItem_result != null)
                {
                    return "Application Error : DeleteQuotationFailed";
                }

                // The EntityTypeName filter keeps extra data of other entity types that share the
                // same numeric reference.
                var deleteExtraData_result = connection.ExecuteScalar("DELETE FROM [FMK].[ExtraData] WHERE [FMK].[ExtraData].[EntityRef] = @QuotationId AND [FMK].[ExtraData].[EntityTypeName] = 'SG.Sales.InvoiceManagement.Common.DsQuotation'", new { QuotationId = quotationId });

                if (deleteExtraData_result != null)
                {
                    return "Application Error : DeleteQuotationFailed";
                }

                return "Success";
            }
            catch (Exception e)
            {
                // The inner exception's full ToString, including its stack trace, is preferred
                // over the outer message.
                if (e.InnerException != null)
                {
                    return "Application Error :  Exception " + e.InnerException.ToString();
                }
                else
                {
                    return "Application Error :  Exception " + e.Message;
                }
            }
        }
    }
}
