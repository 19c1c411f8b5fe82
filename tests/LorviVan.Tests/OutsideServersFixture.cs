using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using LorviVan.Extensions;
using OutsideServers;

namespace LorviVan.Tests
{
    /// <summary>
    /// The outside servers' stand-in (stubs/OutsideServers) on a free loopback port, with every
    /// outside address of the settings file pointing at it while the fixture lives; the settings
    /// file is put back afterwards.
    /// </summary>
    public sealed class OutsideServersFixture : IAsyncLifetime
    {
        private WebApplication _server;
        private string _settings;

        public string Url => _server.Urls.First();

        public async Task InitializeAsync()
        {
            _server = await StandIn.Start();
            _settings = File.ReadAllText(NornevelConfiguration.FilePath);
            var settings = JObject.Parse(_settings);
            foreach (var key in new[] { "LicenseServer", "LoginServer", "SmsServer", "TokenServer", "TicketServer", "UpdateServer" })
                settings[key] = Url;
            File.WriteAllText(NornevelConfiguration.FilePath, settings.ToString());
        }

        public async Task DisposeAsync()
        {
            File.WriteAllText(NornevelConfiguration.FilePath, _settings);
            await _server.DisposeAsync();
        }

        /// <summary>The messages the SMS stand-in has received, oldest first.</summary>
        public async Task<JArray> Messages()
        {
            using var client = new HttpClient();
            return JArray.Parse(await client.GetStringAsync(Url + "/v1/send/verify"));
        }
    }

    /// <summary>
    /// Signs every request in as the holder of Licence, the licence JSON the licence server would
    /// return on sign-in (the cookie's Name claim).
    /// </summary>
    public class SignedIn : AuthenticationHandler<AuthenticationSchemeOptions>
    {
        public static readonly JObject Licence = JObject.FromObject(new
        {
            Id = Guid.Parse("5d2c1f0e-0000-4000-8000-000000000001"), CompanyName = "Tester Co", Username = "SP-12345U67890", Password = "secret",
            Internet = "10.0.0.7", HardDrive = "hd-7", IsOk = true, ExpireDate = new DateTime(2027, 3, 1),
        });

        public SignedIn(IOptionsMonitor<AuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder) : base(options, logger, encoder)
        {
        }

        protected override Task<AuthenticateResult> HandleAuthenticateAsync()
        {
            var identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, Licence.ToString()) }, "Test");
            return Task.FromResult(AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(identity), "Test")));
        }

        public static HttpClient Client(AppFactory app)
        {
            return app.WithWebHostBuilder(b => b.ConfigureTestServices(s => s.AddAuthentication("Test").AddScheme<AuthenticationSchemeOptions, SignedIn>("Test", null)))
                .CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
        }
    }
}
