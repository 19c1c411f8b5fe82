/*
 * Runs the program on a loopback Kestrel port, seeds one invoice and one quotation, and checks
 * that each renders as an HTML page. It also checks that each print route writes a PDF under
 * wwwroot/PDF and answers with a link to it. PrintingApp rewrites the settings file's addresses to
 * the server's real URL when it starts and writes the saved text back on dispose. Each test
 * fetches the page, posts the print request, and then checks the PDF both on disk and over HTTP.
 */
using Newtonsoft.Json.Linq;
using LorviVan.Extensions;

namespace LorviVan.Tests
{
    /// <summary>
    /// The program on a real loopback port, so that chromium can load its pages; the print
    /// addresses of the settings file point at it while the fixture lives.
    /// </summary>
    public sealed class PrintingApp : AppFactory, IAsyncLifetime
    {
        private string _settings;

        public string Url { get; private set; }

        public Task InitializeAsync()
        {
            // Port 0 lets the system pick a free port, so the actual address is known only after
            // StartServer and is read back from ClientOptions.
            UseKestrel(0);
            StartServer();
            // The trailing slash is dropped so that Url + "/PDF/" in AssertPdf has a single slash;
            // a base ending in ":5123/" becomes one ending in ":5123".
            Url = ClientOptions.BaseAddress.ToString().TrimEnd('/');
            // The untouched text is kept so DisposeAsync can write it back verbatim, and it has to
            // be read before the file is rewritten below.
            _settings = File.ReadAllText(NornevelConfiguration.FilePath);
            var settings = JObject.Parse(_settings);
            // The chained assignment gives both keys the same value.
            settings["IPLocal"] = settings["IPWebServer"] = Url;
            File.WriteAllText(NornevelConfiguration.FilePath, settings.ToString());
            return Task.CompletedTask;
        }

        Task IAsyncLifetime.DisposeAsync()
        {
            // Writes back the text read in InitializeAsync, undoing the address rewrite once the
            // fixture ends.
            File.WriteAllText(NornevelConfiguration.FilePath, _settings);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// A quotation and an invoice as the program's own page, and that page
    /// printed to a PDF file whose link the program answers with.
    /// </summary>
    public class PrintingTests : IClassFixture<PrintingApp>
    {
        private readonly PrintingApp _app;

        public PrintingTests(PrintingApp app)
        {
            _app = app;
            // xUnit builds a new instance per test, so this constructor runs before every test
            // against the one fixture database, and InsertBase runs each time.
            SalesRows.InsertBase(app);
            // Once an invoice exists, the rest of the seeding, quotation 41 included, is skipped,
            // so those rows are inserted once per fixture.
            if (app.Query<int>("SELECT COUNT(*) FROM SLS.Invoice").Single() > 0)
                return;
            app.Execute("INSERT INTO GNR.DeliveryLocation (DeliveryLocationID, Title) VALUES (1, 'Store')");
            app.Execute("INSERT INTO ACC.Account (AccountId, Title) VALUES (5, 'Sales')");
            app.Execute("INSERT INTO GNR.PartyPhone (PartyPhoneId, PartyRef, IsMain, Type, Phone) VALUES (1, 1, 1, 1, '02155554444')");
            app.Execute("INSERT INTO FMK.Configuration (ConfigurationID, [Key], Value, Version) VALUES (2, 'CompanyName_En', 'LT English', 1), (3, 'CompanyName', 'Lorvi Trading', 1)");
            // The header agrees with the lines below: Price 200 + 50 = 250, Tax 19 + 5 = 24, and
            // 250 − 10 + 24 = 264, which equals 209 + 55.
            app.Execute("INSERT INTO SLS.Invoice (InvoiceId, CustomerPartyRef, SaleTypeRef, PartyAddressRef, Number, Date, CurrencyRef, DeliveryLocationRef, SLRef, Price, Discount, Addition, Tax, Duty, NetPrice, Version, Creator, CreationDate, FiscalYearRef, State) " +
                        "VALUES (31, 1, 1, 21, 9031, '2025-08-02', 1, 1, 5, 250, 10, 0, 24, 0, 264, 1, 1, '2025-08-02', 1, 1)");
            app.Execute("INSERT INTO SLS.InvoiceItem (InvoiceItemID, InvoiceRef, RowID, ItemRef, Quantity, Fee, Price, Discount, Tax, NetPrice) VALUES " +
                        "(311, 31, 1, 101, 2, 100, 200, 10, 19, 209), (312, 31, 2, 102, 1, 50, 50, 0, 5, 55)");
            // Quotation 41 gets number 7041, the number the quotation page is expected to show.
            SalesRows.InsertQuotation(app, 41, 7041);
        }

        private async Task<(string Page, JObject Printed)> Print(string page, string route, object body)
        {
            // The page is fetched first with the factory's client, then the print request is
            // posted, and both results are returned together.
            var html = await _app.CreateClient().GetStringAsync(page);
            return (html, await _app.Post("/api/" + route, body));
        }

        private async Task AssertPdf(JObject printed)
        {
            Assert.Equal("200", (string)printed["code"]);
            var link = (string)printed["object"];
            Assert.StartsWith(_app.Url + "/PDF/", link);
            // The file name is the link's last path segment, looked up in wwwroot/PDF under the
            // test output directory.
            var file = Path.Combine(AppContext.BaseDirectory, "wwwroot", "PDF", link.Split('/').Last());
            // A PDF begins with "%PDF", so its first four characters tell it apart from an error
            // text.
            Assert.StartsWith("%PDF", File.ReadAllText(file)[..4]);
            // A plain HttpClient, not the factory's, shows that the link answers over the real
            // loopback port that the settings now name.
            using var client = new HttpClient();
            Assert.StartsWith("%PDF", await client.GetStringAsync(link));
        }

        [Fact]
        public async Task AnInvoiceIsShownAsAPageAndPrintedToAPdf()
        {
            var (page, printed) = await Print("/Invoice/31", "GetInvoiceInvoiceItemByInvoiceRefPDF", new { Token = await _app.Token(), InvoiceRef = 31 });

            Assert.Contains("Invoice 9031", page);
            Assert.Contains("Ali Rezaei", page);
            Assert.Contains("02155554444", page);
            Assert.Contains("Lorvi Trading", page);
            Assert.Contains("Chair", page);
            Assert.Contains("Delivery", page);
            Assert.Contains("Retail", page);
            await AssertPdf(printed);
        }

        [Fact]
        public async Task AQuotationIsShownAsAPageAndPrintedToAPdf()
        {
            var (page, printed) = await Print("/Quotation/41", "GetQuotationQuotationItemByQuotationRefPDF", new { Token = await _app.Token(), QuotationRef = 41 });

            Assert.Contains("Quotation 7041", page);
            Assert.Contains("Ali Rezaei", page);
            Assert.Contains("Tehran", page);
            Assert.Contains("Chair", page);
            Assert.Contains("Piece", page);
            Assert.Contains("Net price: 264", page);
            Assert.Contains("Lorvi Trading", page);
            await AssertPdf(printed);
        }

        [Fact]
        public async Task PrintingAMissingOrUnknownDocumentAnswersTheCodesOwnError()
        {
            var token = await _app.Token();
            // The empty body gets the missing-ref message even without a token, so the ref is
            // checked before the token.
            Assert.Equal("Application Error : InvoiceRef Required", (string)(await _app.Post("/api/GetInvoiceInvoiceItemByInvoiceRefPDF", new { }))["errorMessage"]);
            Assert.Equal("Application Error : Cant Find Invoice Ref", (string)(await _app.Post("/api/GetInvoiceInvoiceItemByInvoiceRefPDF", new { Token = token, InvoiceRef = 999 }))["errorMessage"]);
            Assert.Equal("Application Error : QuotationRef Required", (string)(await _app.Post("/api/GetQuotationQuotationItemByQuotationRefPDF", new { }))["errorMessage"]);
            Assert.Equal("Application Error : Cant Find Quotation Ref", (string)(await _app.Post("/api/GetQuotationQuotationItemByQuotationRefPDF", new { Token = token, QuotationRef = 999 }))["errorMessage"]);
            // With a ref but no token, the answer is code 800 instead of a message about the
            // document.
            Assert.Equal("800", (string)(await _app.Post("/api/GetInvoiceInvoiceItemByInvoiceRefPDF", new { InvoiceRef = 999 }))["code"]);
            Assert.Equal("800", (string)(await _app.Post("/api/GetQuotationQuotationItemByQuotationRefPDF", new { QuotationRef = 999 }))["code"]);
            // GetStringAsync throws on a non-success status, so the missing quotation page has to
            // answer successfully with its own not-found text.
            Assert.Contains("Quotation not found", await _app.CreateClient().GetStringAsync("/Quotation/999"));
        }
    }
}
