/*
 * Tests change tracking end to end over HTTP. Triggers are installed and dropped through
 * /InstallDatabase and /DropDatabase, ERP rows are written straight to the database with
 * AppFactory.Execute, and the change log is read back from api/GetRefrenceRecorder, filtered by
 * operation, table and reference. The webhook test starts a second host with its own Timers
 * setting, points the webhook at a local HttpListener and waits until the party it inserted is
 * posted and then leaves the log. Both tests share one fixture and so one log, so each uses party
 * ids of its own (41 to 44).
 */
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.Hosting;
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// Triggers record the ERP's inserts and updates, the log is read back, and
    /// the background task pushes each change to the webhook.
    /// </summary>
    public class ChangeTrackingTests : IClassFixture<AppFactory>
    {
        /// <summary>
        /// One AppFactory per test class (xUnit IClassFixture), so the database, triggers and log
        /// outlive each test.
        /// </summary>
        private readonly AppFactory _app;

        public ChangeTrackingTests(AppFactory app)
        {
            _app = app;
        }

        /// <summary>
        /// Only the id varies, so a test's log filter by reference sees just the parties it
        /// inserted.
        /// </summary>
        private void InsertParty(int id)
        {
            _app.Execute("INSERT INTO GNR.Party (PartyId, Type, Name, LastName, DLRef) VALUES (@id, 1, 'Sara', 'Rad', 1)", new { id });
        }

        /// <summary>
        /// Filter properties left out of the anonymous object are absent from the JSON. A reply
        /// other than code 200 fails here, before the object is cast.
        /// </summary>
        private async Task<JArray> Log(object filter)
        {
            var reply = await _app.Post("/api/GetRefrenceRecorder", filter);
            Assert.Equal("200", (string)reply["code"]);
            return (JArray)reply["object"];
        }

        [Fact]
        public async Task InstalledTriggersRecordChangesUntilDropped()
        {
            // Installing and dropping the triggers take a signed-in licence holder.
            var signedOut = _app.CreateClient(new Microsoft.AspNetCore.Mvc.Testing.WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            // Auto-redirect is off on this client so the Location header can be read; an anonymous
            // request is sent to the sign-in page.
            Assert.Equal("/auth/sign-in", (await signedOut.GetAsync("/InstallDatabase")).Headers.Location.AbsolutePath);
            Assert.Equal(HttpStatusCode.Redirect, (await SignedIn.Client(_app).GetAsync("/InstallDatabase")).StatusCode);
            InsertParty(41);
            _app.Execute("UPDATE GNR.Party SET Name = 'Sima' WHERE PartyId = 41");
            _app.Execute("INSERT INTO INV.ItemStockSummary (ItemStockSummaryID, ItemRef, StockRef, Quantity) VALUES (1, 7, 1, 12.5)");

            // The insert and the update of party 41 give two log rows. The stock row is logged
            // under its ItemRef (7), not its own id, so reference 8 finds nothing.
            Assert.Equal(2, (await Log(new { Reference = 41 })).Count);
            var update = Assert.Single(await Log(new { Operation = "UPDATE", Reference = 41 }));
            Assert.Equal("[GNR].[Party]", (string)update["tables"]);
            Assert.Equal(41, (int)update["reference"]);
            var stock = Assert.Single(await Log(new { Tables = "[INV].[ItemStockSummary]", Reference = 7 }));
            Assert.Equal("INSERT", (string)stock["operation"]);
            Assert.Empty(await Log(new { Reference = 8 }));

            // A signed-out drop only redirects and leaves the triggers in place, shown by party 44
            // still being logged.
            Assert.Equal("/auth/sign-in", (await signedOut.GetAsync("/DropDatabase")).Headers.Location.AbsolutePath);
            InsertParty(44);
            Assert.Single(await Log(new { Reference = 44 }));
            Assert.Equal(HttpStatusCode.Redirect, (await SignedIn.Client(_app).GetAsync("/DropDatabase")).StatusCode);
            InsertParty(42);
            Assert.Empty(await Log(new { Reference = 42 }));
        }

        [Fact]
        public async Task EachRecordedChangeIsPostedToTheWebhookAndRemoved()
        {
            // Port 0 makes the OS pick a free port; the TcpListener is stopped so the HttpListener
            // can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using var receiver = new HttpListener();
            receiver.Prefixes.Add($"http://127.0.0.1:{port}/hook/");
            receiver.Start();

            // The derived host overrides only the Timers setting; StartServer runs it so its
            // background task can post. The requests below still go through _app.
            using var app = _app.WithWebHostBuilder(b => b.UseSetting("Timers", "0.02"));
            app.StartServer();
            await SignedIn.Client(_app).GetAsync("/InstallDatabase");
            var set = await _app.Post("/api/SetWebHook", new { Keys = "CompanyWebSite", Value = $"http://127.0.0.1:{port}/hook/" });
            Assert.Equal("200", (string)set["code"]);
            InsertParty(43);

            JObject posted;
            do
            {
                // Each wait is capped at 30 seconds, after which WaitAsync throws. Posts for other
                // logged changes are answered 200 and skipped until one carries reference 43.
                var context = await receiver.GetContextAsync().WaitAsync(TimeSpan.FromSeconds(30));
                posted = JObject.Parse(await new StreamReader(context.Request.InputStream).ReadToEndAsync());
                context.Response.StatusCode = 200;
                context.Response.Close();
            } while ((int)posted["Refrence"] != 43);
            Assert.Equal("INSERT", (string)posted["Action"]);
            Assert.Equal("[GNR].[Party]", (string)posted["Modules"]);

            // Polls up to 50 times at 100 ms, about 5 seconds, for the posted change to be removed
            // from the log.
            for (int i = 0; i < 50 && (await Log(new { Reference = 43 })).Count > 0; i++)
                await Task.Delay(100);
            Assert.Empty(await Log(new { Reference = 43 }));
        }
    }
}
