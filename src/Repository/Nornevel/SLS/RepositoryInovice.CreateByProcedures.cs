/*
 * Inserts a batch of sales invoices and their line items through stored procedures inside one
 * database transaction, and returns the new invoice keys as comma-separated text or an error text.
 * RunToCreateInvoice opens the connection and starts the transaction. It then passes both to
 * CreateInvoice once per invoice, in list order. CreateInvoice runs ProcInvoiceSLS_Insert and
 * reads its scalar result as the invoice key, then runs Proc_InvoiceItemsSLSInsert once per item
 * with that key. An exception from any invoice rolls back the whole batch, and the connection is
 * closed afterwards in every case.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Repository.Basic;
using LorviVan.Services;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;
using LorviVan.ViewModels;

namespace LorviVan.Repository.Nornevel.SLS
{
    public partial class RepositoryInovice
    {
        /// <summary>
        /// Reports failure through the returned string rather than by throwing, so callers must
        /// inspect the text. For example, two invoices whose header inserts return 15 and 16 build
        /// "15,16," and return "15,16". An empty InvoiceList commits nothing and returns an empty
        /// string.
        /// </summary>
        public async Task<string> RunToCreateInvoice(ViewModelMainInvoice.ViewModelMainInvoiceStore item)
        {
            // This call sits outside the try, so an exception while obtaining the connection
            // reaches the caller instead of becoming an error string.
            SqlConnection connection = await RepositoryBasic.NewInvoiceNornevel();
            // Stays null if OpenAsync or BeginTransaction throws, so the null-conditional Rollback
            // in the catch is skipped.
            SqlTransaction? trans = null;

            int countFactors = 0;
            // Each key is appended with a trailing comma; the last comma is trimmed on success.
            string factorNumbers = "";

            try
            {
                await connection.OpenAsync();
                // One transaction spans every invoice, so a failure in a later invoice also undoes
                // the rows already written for earlier ones.
                trans = connection.BeginTransaction();

                foreach (var item1 in item.InvoiceList)
                {
                    countFactors++;

                    // Shares the open connection and transaction, and yields the header key as
                    // text.
                    string result = await CreateInvoice(connection, trans, item1);

                    if (countFactors > item.InvoiceList.Count)
                    {
                        return "خطا" + countFactors;
                    }

                    factorNumbers += result + ",";
                }

                // Reached only after every invoice and all its items were inserted without an
                // exception.
                trans?.Commit();

                return factorNumbers.TrimEnd(',');
            }
            catch (Exception ex)
            {
                // Undoes the header and item inserts of every invoice in the batch, then returns
                // the exception message behind a prefix.
                trans?.Rollback();
                return "خطا: " + ex.Message;
            }
            finally
            {
                // Runs after commit, after rollback and after the early return alike.
                await connection.CloseAsync();
            }
        }

        /// <summary>
        /// Expects the caller's connection to be open and its transaction active. Failures are
        /// thrown rather than returned so that the caller can roll back the batch.
        /// </summary>
        private async Task<string> CreateInvoice(SqlConnection connection, SqlTransaction trans, ViewModelMainInvoice item)
        {
            object? obj;
            try
            {
                // Most values come from the invoice model, but DocNumber, DocType, VatPercent,
                // IsVatFree, VatFreeNo, InvoiceTypeCode, ReturnReasonTypeCode and DocTypeDesc are
                // fixed and identical for every invoice. IsVatFree casts 0 to object because a
                // bare literal 0 converts to SqlDbType and would pick the type overload instead of
                // the value overload. Nonzero literals such as 503 and 9 already bind to the value
                // overload.
                SqlParameter[] sqlParameters1 = new SqlParameter[]
                            {
                               new SqlParameter("@FiscalYearRef" ,item.FiscalYearRef),
                               new SqlParameter("@StockRef",item.StockRef),
                               new SqlParameter("@DocNumber","0"),
                               new SqlParameter("@DocDate",item.DocDate),
                               new SqlParameter("@DocType",503),
                               new SqlParameter("@CustomerRef",item.SlsCustomers.SlsCustomersRef),
                               new SqlParameter("@SalesmanRef",item.SlsSalesmen.SlsSalesmenRef),
                               new SqlParameter("@PriceNoVat",item.PriceNoVat),
                               new SqlParameter("@Vat",item.Vat),
                               new SqlParameter("@Discount",item.Discount),
                               new SqlParameter("@OtherExpenses",item.OtherExpenses),
                               new SqlParameter("@Packing",item.Packing),
                               new SqlParameter("@Transport",item.Transport),
                               new SqlParameter("@TotalPrice",item.TotalPrice),
                               new SqlParameter("@Note",item.Description),
                               new SqlParameter("@CreatorUserRef",item.CreatorUserRef),
                               new SqlParameter("@VatPercent",9),
                               new SqlParameter("@IsVatFree",(object)0),
                               new SqlParameter("@VatFreeNo","0"),
                               new SqlParameter("@AccountReference",item.AccountReference),
                               new SqlParameter("@RialPrice",item.RialPrice),
                               new SqlParameter("@CurrencyDate",item.CurrencyDate),
                               new SqlParameter("@CurrencyRef",item.CurrencyRef),
                               new SqlParameter("@RelativeCustomerRef",item.RelativeCustomerRef),
                               new SqlParameter("@RelativeDocNumber",item.RelativeDocNumber),
                               new SqlParameter("@RelativeDocDate",item.RelativeDocDate),
                               new SqlParameter("@RelativePartyGroupRef",item.RelativePartyGroupRef),
                               new SqlParameter("@RelativeStockRef",item.RelativeStockRef),
                               new SqlParameter("@RelativePriceNoVat",item.RelativePriceNoVat),
                               new SqlParameter("@RelativeVat",item.RelativeVat),
                               new SqlParameter("@RelativeTotalPrice",item.RelativeTotalPrice),
                               new SqlParameter("@IsVatExempt",item.IsVatExempt),
                               new SqlParameter("@GoodOriginCountryRef",item.GoodOriginCountryRef),
                               new SqlParameter("@InvoiceTypeCode","SLSINVT003"),
                               new SqlParameter("@ReturnReasonTypeCode","SLSRETT001"),
                               new SqlParameter("@BuyerPostalCode",item.BuyerPostalCode),
                               new SqlParameter("@BuyerNationalId",item.BuyerNationalId),
                               new SqlParameter("@BuyerEconomicCode",item.BuyerEconomicCode),
                               new SqlParameter("@BuyerEmail",item.BuyerEmail),
                               new SqlParameter("@BuyerMobile",item.BuyerMobile),
                               new SqlParameter("@BuyerTell",item.BuyerTell),
                               new SqlParameter("@IsPreOrder",item.IsPreOrder),
                               new SqlParameter("@RegistrationDate",item.RegistrationDate),
                               new SqlParameter("@InvoicePrintTaxStatusTypeCode",item.InvoicePrintTaxStatusTypeCode),
                               new SqlParameter("@InvoicePrintTaxStatusReasonTypeCode",item.InvoicePrintTaxStatusReasonTypeCode),
                               new SqlParameter("@BuyerFax",item.BuyerFax),
                               new SqlParameter("@BuyerCountryRef",item.BuyerCountryRef),
                               new SqlParameter("@BuyerProvinceRef",item.BuyerProvinceRef),
                               new SqlParameter("@BuyerCityName",item.BuyerCityName),
                               new SqlParameter("@BuyerAddress",item.BuyerAddress),
                               new SqlParameter("@ReturnAllowanceRef",item.ReturnAllowanceRef),
                               new SqlParameter("@RequestNumber",item.RequestNumber),
                               new SqlParameter("@RequestDate",item.RequestDate),
                               new SqlParameter("@StatusCode",item.StatusCode),
                               new SqlParameter("@Type",item.Type),
                               new SqlParameter("@DocTypeDesc","خودرو"),
                               new SqlParameter("@IsCompleted",item.IsCompleted),
                            };
                // The procedure's first scalar result is taken as the new invoice's key.
                obj = await RepositoryBasic.ExecuteScalarExploitAsync(connection, trans, sqlParameters1, "ProcInvoiceSLS_Insert", 120);
                // A missing key throws so the batch is rolled back. A DBNull result passes this
                // check, but Convert.ToInt32 then throws, which also reaches the rollback.
                if (obj == null)
                {
                    throw new InvalidOperationException("ProcInvoiceSLS_Insert");
                }
                // Converts whatever numeric type the procedure returns. For example, a decimal 42
                // becomes the int 42.
                int invoiceId = Convert.ToInt32(obj);
                // An invoice with no items gets only its header row. Each item row is tied to the
                // header by invoiceId, and CreatorUserRef is taken from the invoice rather than
                // the item.
                foreach (var item1 in item.InvoiceItems)
                {
                    // The scalar result of the item procedure is not used. Passing trans lets
                    // these rows roll back together with their header.
                    await RepositoryBasic.ExecuteScalarAsync(connection, trans, new SqlParameter[]
                    {
                        new SqlParameter("@InvoiceRef",invoiceId),
                        new SqlParameter("@GoodRef",item1.GoodsRef),
                        new SqlParameter("@Quantity",item1.Quantity),
                        new SqlParameter("@SecondRelativeQuantity",item1.SecondRelativeQuantity),
                        new SqlParameter("@Price",item1.Price),
                        new SqlParameter("@Discount",item1.Discount),
                        new SqlParameter("@PriceNoVat",item1.PriceNoVat),
                        new SqlParameter("@Vat",item1.Vat),
                        new SqlParameter("@TotalPrice",item1.TotalPrice),
                        new SqlParameter("@StockRef",item1.StockRef),
                        new SqlParameter("@UnitRef",item1.UnitRef),
                        new SqlParameter("@SecondUnitRef",item1.SecondUnitRef),
                        new SqlParameter("@AccountReference",item1.AccountReference),
                        new SqlParameter("@SecondRelativeUnitRef",item1.SecondRelativeUnitRef),
                        new SqlParameter("@SecondRelativeStockRef",item1.SecondRelativeStockRef),
                        new SqlParameter("@RelativeGoodRef",item1.RelativeGoodRef),
                        new SqlParameter("@RelativePriceNoVat",item1.RelativePriceNoVat),
                        new SqlParameter("@RelativeVat",item1.RelativeVat),
                        new SqlParameter("@RelativeTotalPrice",item1.RelativeTotalPrice),
                        new SqlParameter("@IsUsedCashPayment",item1.IsUsedCashPayment),
                        new SqlParameter("@IsUsedCashPaymentQuantity",item1.IsUsedCashPaymentQuantity),
                        new SqlParameter("@IsUsedRewardPoints",item1.IsUsedRewardPoints),
                        new SqlParameter("@IsUsedRewardPointsQuantity",item1.IsUsedRewardPointsQuantity),
                        new SqlParameter("@Code",item1.Code),
                        new SqlParameter("@TSP",item1.Tsp),
                        new SqlParameter("@ESP",item1.Esp),
                        new SqlParameter("@CreatorUserRef",item.CreatorUserRef),
                    }, "Proc_InvoiceItemsSLSInsert");
                }
                // Returns the header key as text, for example "42" for the key above, which the
                // caller joins into its list.
                return item != null ? obj.ToString() : "";
            }
            catch (Exception ex)
            {
                // Rethrowing keeps the original stack trace and hands the exception to
                // RunToCreateInvoice, whose catch rolls back the transaction.
                throw;
            }
        }
    }
}
