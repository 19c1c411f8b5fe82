/*
 * Drives the dashboard's web pages over the in-memory program from AppFactory, with
 * OutsideServersFixture serving the remote calls the pages make and recording the messages the
 * program sends, which Messages() reads back. Each test builds its own HttpClient, and where a
 * redirect is checked it turns AllowAutoRedirect off so the Location header is read instead of
 * followed. Pages behind sign-in use SignedIn.Client. One test deletes the licence file at
 * AppFactory.LicensePath, which Token() also deletes and recreates, so the collection-wide
 * disabled parallelism keeps these file changes from overlapping.
 */
using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// The dashboard against the outside servers'
    /// stand-in. Pages behind sign-in are reached as a signed-in licence holder (SignedIn).
    /// </summary>
    public class DashboardTests : IClassFixture<AppFactory>, IClassFixture<OutsideServersFixture>
    {
        private readonly AppFactory _app;
        private readonly OutsideServersFixture _servers;

        public DashboardTests(AppFactory app, OutsideServersFixture servers)
        {
            _app = app;
            _servers = servers;
        }

        /// <summary>
        /// Builds a form body from name/value pairs in the order given, so each test can post
        /// fields without declaring a dictionary.
        /// </summary>
        private static FormUrlEncodedContent Form(params (string, string)[] fields)
        {
            return new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Item1, f.Item2)));
        }

        [Fact]
        public async Task SignInIsRefusedByTheLicenceServer()
        {
            // Redirects are not followed here so the sign-in and sign-out Location headers can be
            // compared; the sign-in page must contain the login form's action.
            var client = _app.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            Assert.Contains("/auth/sign-in/login", await client.GetStringAsync("/auth/sign-in"));

            // A blank username is refused with the message checked here, while a non-blank one
            // reaches the licence server fixture and the error message ends with that server's
            // reply text.
            var blank = JObject.Parse(await (await client.PostAsync("/auth/sign-in/login", Form(("username", ""), ("password", "x")))).Content.ReadAsStringAsync());
            Assert.Equal("username is not valid", (string)blank["errorMessage"]);
            var refused = JObject.Parse(await (await client.PostAsync("/auth/sign-in/login", Form(("username", "SP-1"), ("password", "x")))).Content.ReadAsStringAsync());
            Assert.Equal("پاسخی از سرور دریافت نشد : License refused", (string)refused["errorMessage"]);

            // Without a session a dashboard page redirects to sign-in; StartsWith lets anything
            // follow the sign-in path in the Location.
            Assert.StartsWith("http://localhost/auth/sign-in", (await client.GetAsync("/dash/home")).Headers.Location.ToString());
            // Sign-out redirects to sign-in even when no one is signed in.
            Assert.Equal("/auth/sign-in", (await client.GetAsync("/auth/sign-out")).Headers.Location.ToString());
        }

        [Fact]
        public async Task PagesBehindSignInRenderTheirData()
        {
            // The home page shows the signed-in licence's username and company together with
            // entries served by the fixture, and my-receipt redirects to home instead of rendering
            // a page.
            var client = SignedIn.Client(_app);

            var home = await client.GetStringAsync("/dash/home");
            Assert.Contains("SP-12345U67890", home);
            Assert.Contains("Tester Co", home);
            Assert.Contains("LorviVan 1.1 is out", home);
            Assert.Contains("Printing invoices to PDF", home);
            var updates = await client.GetStringAsync("/dash/show-updates");
            Assert.Contains("https://example.com/updates/1.0", updates);
            Assert.Contains("2025-01-15", updates);
            Assert.Contains("/my-ticket", await client.GetStringAsync("/dash/supports"));
            Assert.Equal("/dash/home", (await client.GetAsync("/dash/my-receipt")).Headers.Location.ToString());
            Assert.Contains("/auth/download-license", await client.GetStringAsync("/auth/verify-token"));
            Assert.Contains("Installation Form", await client.GetStringAsync("/Install"));
            Assert.Contains("/Update/Username", await client.GetStringAsync("/Update"));
            Assert.Contains("Username: bob", await client.GetStringAsync("/Update/Username?username=bob"));
        }

        [Fact]
        public async Task TicketIsCreatedListedAndAnswered()
        {
            var client = SignedIn.Client(_app);
            Assert.Contains("/Default/GenerateTicket", await client.GetStringAsync("/create-ticket"));

            // A created ticket redirects to the list, and the reply carries no id, so the regex
            // takes the 36-character GUID from the list link whose text is the title just posted.
            var created = await client.PostAsync("/Default/GenerateTicket", Form(("Title", "Printer stops"), ("Description", "The invoice PDF is blank.")));
            Assert.Equal("/my-ticket", created.Headers.Location.ToString());

            var list = await client.GetStringAsync("/my-ticket");
            var id = Regex.Match(list, "/ticket/([0-9a-f-]{36})\">Printer stops<").Groups[1].Value;
            Assert.Contains("The invoice PDF is blank.", await client.GetStringAsync("/ticket/" + id));

            // An answer redirects back to that ticket's page, where its text must now appear.
            var answered = await client.PostAsync("/Default/UpdateTicket", Form(("Id", id), ("Description", "Fixed after restart.")));
            Assert.Equal("/ticket/" + id, answered.Headers.Location.ToString());
            Assert.Contains("Fixed after restart.", await client.GetStringAsync("/ticket/" + id));
            // An Id matching no ticket falls back to the ticket list instead of a ticket page.
            var unknown = await client.PostAsync("/Default/UpdateTicket", Form(("Id", Guid.NewGuid().ToString()), ("Description", "x")));
            Assert.Equal("/my-ticket", unknown.Headers.Location.ToString());
        }

        [Fact]
        public async Task LicenceDownloadsWithTheSmsCodeAndNotWithAWrongOne()
        {
            // The licence file is removed first so the test can tell that a wrong code writes
            // nothing and the right code writes it.
            File.Delete(AppFactory.LicensePath);
            var client = _app.CreateClient();
            Assert.Contains("/dash/download-token-sms", await client.GetStringAsync("/dash/download-token"));

            // Posting asks for a code to be sent; the code is the third parameter of the last
            // message the fixture recorded.
            Assert.Equal(HttpStatusCode.OK, (await client.PostAsync("/dash/download-token-sms", null)).StatusCode);
            var code = (string)(await _servers.Messages()).Last()["Parameters"][2]["Value"];

            // Example: with code 4821, a request for 4822 returns an empty body and leaves no
            // file; the right code also returns an empty body the first time, but writes the
            // licence and sends another message whose second parameter is the SP- username.
            Assert.Empty(await client.GetByteArrayAsync("/dash/download-token-code/" + (int.Parse(code) + 1)));
            Assert.False(File.Exists(AppFactory.LicensePath));
            Assert.Empty(await client.GetByteArrayAsync("/dash/download-token-code/" + code));
            var licence = await File.ReadAllBytesAsync(AppFactory.LicensePath);
            var sent = (await _servers.Messages()).Last()["Parameters"];
            Assert.StartsWith("SP-", (string)sent[1]["Value"]);

            // Once the file exists, this client gets its bytes with the right code, while a wrong
            // code, or a new client without this client's cookies, still gets nothing.
            Assert.Empty(await client.GetByteArrayAsync("/dash/download-token-code/" + (int.Parse(code) + 1)));
            Assert.Equal(licence, await client.GetByteArrayAsync("/dash/download-token-code/" + code));
            Assert.Empty(await _app.CreateClient().GetByteArrayAsync("/dash/download-token-code/" + code));

            // download-license needs a session; signed in, it returns the licence as plain text,
            // six fields joined by '&', the date formatted by interpolation in the current
            // culture, and Username fifth, the field Token() in AppFactory reads at index 4.
            var anonymous = await _app.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false }).GetAsync("/auth/download-license");
            Assert.Equal("/auth/sign-in", anonymous.Headers.Location.ToString());
            var plain = await SignedIn.Client(_app).GetStringAsync("/auth/download-license");
            var l = SignedIn.Licence;
            Assert.Equal($"{l["Internet"]}&{l["HardDrive"]}&{l["ExpireDate"].ToObject<DateTime?>()}&True&{l["Username"]}&{l["Password"]}", plain);
        }
    }
}
