/*
 * Exposes an authorized GET endpoint that sets up a SQL Server change log and the triggers that
 * write to it, then redirects to the Default controller's Index. The first phase opens one
 * connection to the configured database and runs three scripts in order: create the Temp_db
 * database, enable full-text search in it, and create the RefrenceRecorder table. The second phase
 * creates an AFTER INSERT and an AFTER UPDATE trigger on each of ten listed tables. Each trigger
 * adds one RefrenceRecorder row per affected row. Every step catches its own exceptions, so a
 * failed step does not stop the later ones.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Data.SqlClient;

namespace LorviVan.Controllers
{
    [Authorize]
    [ApiExplorerSettings(IgnoreApi = true)]
    public class InstallDatabaseController : Controller
    {
        /// <summary>
        /// Supplies the connection settings read in Index: NornevelIP, NornevelDatabase,
        /// NornevelUser and NornevelPassword.
        /// </summary>
        private readonly IConfiguration Configuration;
        public InstallDatabaseController(IConfiguration configuration)
        {
            Configuration = configuration;
        }
        /// <summary>
        /// Nothing is returned to the caller from the database work, because every path ends in the
        /// redirect.
        /// </summary>
        [HttpGet]
        [Route("/InstallDatabase")]
        public IActionResult Index()
        {
            try
            {
                var NornevelIP = Configuration["NornevelIP"];
                var NornevelDatabase = Configuration["NornevelDatabase"];
                // The {Path} placeholder is filled in just before execution with the app's
                // wwwroot/Database folder. Both files start at 8192KB and grow by 65536KB steps.
                var createDatabases = @"
                            CREATE DATABASE [Temp_db]
                             ON  PRIMARY 
                            ( 
                                NAME = N'Temp_db', 
                                FILENAME = N'{Path}\Temp_db.mdf' , 
                                SIZE = 8192KB , 
                                MAXSIZE = UNLIMITED, 
                                FILEGROWTH = 65536KB 
                             )
                             LOG ON 
                             ( 
                                NAME = N'Temp_db_log',
                                FILENAME = N'{Path}\Temp_db_log.ldf' , 
                                SIZE = 8192KB , 
                                MAXSIZE = 2048GB , 
                                FILEGROWTH = 65536KB 
                             );";
                // The USE switches the session's current database to Temp_db. The createTable
                // script names no database, so it relies on this switch to create the table in
                // Temp_db rather than in the configured database.
                var createFullTextSearch = @"
                            USE [Temp_db] 
                            ALTER DATABASE [Temp_db] SET COMPATIBILITY_LEVEL = 100;
                            IF (1 = FULLTEXTSERVICEPROPERTY('IsFullTextInstalled'))
                            BEGIN
                            EXEC [Temp_db].[dbo].[sp_fulltext_database] @action = 'enable';
                            END";
                var createTable = @"
                            CREATE TABLE [dbo].[RefrenceRecorder](
                            [Id] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
                            [Tables] [nvarchar](100) NOT NULL,
	                        [Refrence] [int] NOT NULL,
	                        [Operation] [nvarchar](100) NOT NULL,
	                        [ChangedBy] [nvarchar](100) NOT NULL,
	                        [ChangedOn] [datetime] NOT NULL,
                            [ChangedName] [nvarchar](100) NOT NULL,
                            [ChangedValues] [nvarchar](max) NOT NULL,
                             CONSTRAINT [PK_RefrenceRecorder] PRIMARY KEY CLUSTERED 
                            (
	                            [Id] ASC
                            )
                            ) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY];
                            ALTER TABLE [dbo].[RefrenceRecorder] ADD  CONSTRAINT [DF_RefrenceRecorder_Id]  DEFAULT (newid()) FOR [Id];";
                var connectionString = @"Server=" + NornevelIP + @"\nornevel;Database=master;User=" + Configuration["NornevelUser"] + ";Password=" + Configuration["NornevelPassword"] + ";";
                // Replace swaps the word master for the configured database name, so the session
                // opens on that database.
                using (var connection = new SqlConnection(connectionString.Replace("master",NornevelDatabase)))
                {
                    connection.Open();
                    try
                    {
                        // SQL Server resolves the FILENAME paths itself, so this folder must be
                        // reachable from the database server. For example, a base of C:\app\ gives
                        // C:\app\wwwroot\Database\Temp_db.mdf.
                        var root = AppDomain.CurrentDomain.BaseDirectory;
                        var dbPath = Path.Combine(root, "wwwroot", "Database");
                        createDatabases = createDatabases.Replace("{Path}", dbPath);
                        using (var command = new SqlCommand(createDatabases, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {                        
                        using (var command = new SqlCommand(createFullTextSearch, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        using (var command = new SqlCommand(createTable, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    try
                    {
                        using (var command = new SqlCommand(createTable, connection))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                    // The connection is closed explicitly before the using block also disposes it.
                    connection.Close();
                }
            }
            catch (Exception ex)
            {

            }
            // The second phase builds the connection string again and runs independently of the
            // first, so triggers are still attempted if database creation failed.
            try
            {
                var NornevelIP = Configuration["NornevelIP"];
                var NornevelDatabase = Configuration["NornevelDatabase"];
                var connectionString = @"Server=" + NornevelIP + @"\nornevel;Database=master;User=" + Configuration["NornevelUser"] + ";Password=" + Configuration["NornevelPassword"] + ";";
                using (var connectiwon = new SqlConnection(connectionString.Replace("master", NornevelDatabase)))
                {



                    // These four arrays are parallel and are read by the same index i, so they
                    // must keep the same length and order. For i = 4 the trigger name is
                    // [INV].[TG_ + INSERT + _ItemStockSummary], giving
                    // [INV].[TG_INSERT_ItemStockSummary] on [INV].[ItemStockSummary], keyed by
                    // [ItemRef].
                    string[] Tables = { "[GNR].[Party]", "[GNR].[PartyPhone]", "[GNR].[PartyAddress]", "[INV].[Item]", "[INV].[ItemStockSummary]", "[SLS].[Invoice]", "[SLS].[InvoiceItem]", "[SLS].[Quotation]", "[SLS].[QuotationItem]", "[SLS].[PriceNoteItem]" };
                    string[] TableNames = { "_Party]", "_PartyPhone]", "_PartyAddress]", "_Item]", "_ItemStockSummary]", "_Invoice]", "_InvoiceItem]", "_Quotation]", "_QuotationItem]", "_PriceNoteItem]" };
                    string[] TableNamesPerfix = { "[GNR].[TG_", "[GNR].[TG_", "[GNR].[TG_", "[INV].[TG_", "[INV].[TG_", "[SLS].[TG_", "[SLS].[TG_", "[SLS].[TG_", "[SLS].[TG_", "[SLS].[TG_" };
                    string[] PK = { "[PartyId]","[PartyPhoneId]","[PartyAddressId]","[ItemId]", "[ItemRef]", "[InvoiceId]", "[InvoiceItemId]", "[QuotationId]", "[QuotationItemId]", "[PriceNoteItemId]" };
                    // Each table gets one trigger per entry here, so ten tables produce twenty
                    // CREATE TRIGGER attempts.
                    string[] ops = { "INSERT", "UPDATE" };
                    for(int i=0;i<Tables.Length;i++)
                    {                        
                        for (int k = 0; k < ops.Length; k++)
                        {
                            // Only ItemStockSummary records a value, its Quantity column, in
                            // ChangedValues. Every other table stores an empty string there.
                            if (Tables[i] == "[INV].[ItemStockSummary]")
                            {
                                // The trigger inserts into the fully qualified
                                // [Temp_db].[dbo].[RefrenceRecorder], so it works from whichever
                                // database owns the table. Refrence takes the key column, which
                                // must convert to the int column. ChangedName takes HOST_NAME(),
                                // and ChangedBy takes SUSER_SNAME().
                                var triggerCodee = "CREATE TRIGGER " + TableNamesPerfix[i] + ops[k] + TableNames[i] + " ON " + Tables[i] + " WITH ENCRYPTION AFTER " + ops[k] + @" AS 
                                                    BEGIN 
                                                    SET NOCOUNT ON; 
                                                    INSERT INTO [Temp_db].[dbo].[RefrenceRecorder](Id,Operation,Refrence,Tables,ChangedOn,ChangedName,ChangedBy,ChangedValues) SELECT NEWID(),'" + ops[k] + "',inserted." + PK[i] + ",'" + Tables[i] + @"', GETDATE(),HOST_NAME(),SUSER_SNAME(),inserted.Quantity FROM inserted; END ";
                                // Each CREATE TRIGGER goes to the server as its own command
                                // because SQL Server requires it to be alone in its batch. The
                                // connection is opened and closed around every single trigger.
                                connectiwon.Open();
                                try
                                {
                                    using (var command = new SqlCommand(triggerCodee, connectiwon))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                connectiwon.Close();
                            }
                            else
                            {
                                // For an UPDATE trigger, the inserted pseudo-table holds the rows'
                                // values after the change, so Refrence records the updated key.
                                var triggerCode = "CREATE TRIGGER " + TableNamesPerfix[i] + ops[k] + TableNames[i] + " ON " +Tables[i]+ " WITH ENCRYPTION AFTER " + ops[k] + @" AS 
                                                    BEGIN 
                                                    SET NOCOUNT ON; 
                                                    INSERT INTO [Temp_db].[dbo].[RefrenceRecorder](Id,Operation,Refrence,Tables,ChangedOn,ChangedName,ChangedBy,ChangedValues) SELECT NEWID(),'" + ops[k] + "',inserted." + PK[i] + ",'" + Tables[i] + @"', GETDATE(),HOST_NAME(),SUSER_SNAME(),'' FROM inserted; END ";
                                connectiwon.Open();
                                try
                                {
                                    using (var command = new SqlCommand(triggerCode, connectiwon))
                                    {
                                        command.ExecuteNonQuery();
                                    }
                                }
                                catch (Exception ex)
                                {

                                }
                                connectiwon.Close();
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {

            }
            // The user is redirected whether or not any step succeeded, because every exception
            // above has already been caught.
            return RedirectToAction("Index", "Default");
        }
    }
}
