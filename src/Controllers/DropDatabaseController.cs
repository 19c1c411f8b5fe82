/*
 * Drops a fixed set of INSERT and UPDATE triggers from the SQL Server database named in
 * configuration when an authenticated user requests /DropDatabase, then redirects to the Default
 * controller's Index. All drops run one after another on a single open connection.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Data.SqlClient;

namespace LorviVan.Controllers
{
    [Authorize]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class DropDatabaseController : Controller
    {
        /// <summary>
        /// Supplies the server address, database name, user and password that Index reads.
        /// </summary>
        private readonly IConfiguration Configuration;

        public DropDatabaseController(IConfiguration configuration)
        {
            Configuration = configuration;
        }

        [Route("/DropDatabase")]
        [HttpGet]
        public IActionResult Index()
        {
            string NornevelIP = Configuration["NornevelIP"];
            string NornevelDatabase = Configuration["NornevelDatabase"];
            // Targets the named instance nornevel on the configured server; the configured
            // database replaces the text master on the next line.
            string connectionString = $"Server={NornevelIP}\\nornevel;Database=master;User={Configuration["NornevelUser"]};Password={Configuration["NornevelPassword"]};";
            using (SqlConnection connection = new SqlConnection(connectionString.Replace("master", NornevelDatabase)))
            {
                connection.Open();
                try
                {
                    // tables, tables2 and triggerLables are parallel arrays: entry j of each
                    // describes the same table, so all three must keep the same length and order.
                    var tables = new[] {"[GNR].[Party]", "[GNR].[PartyPhone]", "[GNR].[PartyAddress]", "[INV].[Item]", "[INV].[ItemStockSummary]"
                , "[SLS].[Invoice]","[SLS].[InvoiceItem]","[SLS].[Quotation]","[SLS].[QuotationItem]","[SLS].[PriceNoteItem]"};
                    var tables2 = new[] {"_Party]", "_PartyPhone]", "_PartyAddress]", "_Item]", "_ItemStockSummary]"
                , "_Invoice]","_InvoiceItem]","_Quotation]","_QuotationItem]", "_PriceNoteItem]"};
                    var triggerLables = new[] {"[GNR].[TG_", "[GNR].[TG_", "[GNR].[TG_", "[INV].[TG_", "[INV].[TG_"
                , "[SLS].[TG_","[SLS].[TG_","[SLS].[TG_","[SLS].[TG_", "[SLS].[TG_"}; ;
                    var methodLabels = new[] { "INSERT", "UPDATE" }; ;

                    // Runs 2 × 10 = 20 drops; the first one that throws ends both loops, later
                    // triggers are left in place and the redirect still happens.
                    for (int i = 0; i < methodLabels.Length; i++)
                    {
                        for (int j = 0; j < tables.Length; j++)
                        {
                            // For i = 0 and j = 0 this builds DROP TRIGGER
                            // [GNR].[TG_INSERT_Party].
                            string dropQuery2 = $"DROP TRIGGER " + triggerLables[j] + methodLabels[i] + tables2[j];
                            using (SqlCommand command = new SqlCommand(dropQuery2, connection))
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                connection.Close();
            }
            return RedirectToAction("Index", "Default");
        }
    }
}
