/*
 * Reads and changes the settings file at NornevelConfiguration.FilePath through the API and the
 * dashboard form, using a client built by SignedIn.Client that signs every request in. The file's
 * text is captured when xUnit constructs the class, which it does for each test, and Dispose
 * writes it back. Each test therefore restores exactly the file it started with. A plain client
 * without that sign-in is used to check the redirects to /auth/sign-in.
 */
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using LorviVan.Database;
using LorviVan.Extensions;

namespace LorviVan.Tests
{
    /// <summary>
    /// The settings file read and changed through the API and the dashboard's settings
    /// page, by a signed-in licence holder. Each test puts the settings file back as it found it.
    /// </summary>
    public class SettingsTests : IClassFixture<AppFactory>, IDisposable
    {
        private readonly AppFactory _app;
        private readonly HttpClient _signedIn;
        private readonly string _settings = File.ReadAllText(NornevelConfiguration.FilePath);

        public SettingsTests(AppFactory app)
        {
            _app = app;
            // Redirects are not followed, so a redirect's status and Location can be checked.
            _signedIn = SignedIn.Client(app);
        }

        public void Dispose()
        {
            File.WriteAllText(NornevelConfiguration.FilePath, _settings);
        }

        private async Task<JObject> Settings()
        {
            var reply = await _signedIn.PostAsync("/api/NornevelConfiguration", new StringContent("{}", Encoding.UTF8, "application/json"));
            // The settings sit under "object", with camel-cased names such as "databaseName".
            return (JObject)JObject.Parse(await reply.Content.ReadAsStringAsync())["object"];
        }

        [Fact]
        public async Task SettingChangedThroughTheApiIsReadBackAndUsedByTheNextConnection()
        {
            var settings = await Settings();
            Assert.Equal("Nornevel", (string)settings["databaseName"]);
            settings["databaseName"] = "NornevelCopy";

            var reply = await _signedIn.PostAsync("/api/UpdateNornevelConfiguration", new StringContent(settings.ToString(), Encoding.UTF8, "application/json"));
            Assert.Equal("200", (string)JObject.Parse(await reply.Content.ReadAsStringAsync())["code"]);

            Assert.Equal("NornevelCopy", (string)(await Settings())["databaseName"]);
            // The connection string built after the update carries the new database name, so
            // Connection reads the changed file.
            Assert.Contains("Database=NornevelCopy;", Connection.SepiNornevel());
        }

        [Fact]
        public async Task WithoutSignInTheSettingsAreNeitherShownNorChanged()
        {
            // A plain client, so requests reach the app unsigned and get the sign-in redirect
            // instead of a reply.
            var client = _app.CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false });
            foreach (var url in new[] { "/api/NornevelConfiguration", "/api/UpdateNornevelConfiguration", "/Default/UpdateSetting" })
                Assert.Equal("/auth/sign-in", (await client.PostAsync(url, new StringContent("{}", Encoding.UTF8, "application/json"))).Headers.Location.AbsolutePath);
            Assert.Equal("/auth/sign-in", (await client.GetAsync("/dash/settings")).Headers.Location.AbsolutePath);
            // None of the refused posts may have touched the file.
            Assert.Equal(_settings, File.ReadAllText(NornevelConfiguration.FilePath));
        }

        [Fact]
        public async Task SettingsPageShowsTheValuesAndItsFormStoresThemWithTheLogo()
        {
            var client = _signedIn;
            var settings = await Settings();
            var page = await client.GetStringAsync("/dash/settings");
            Assert.Contains($"name=\"ExpireDay\" value=\"{settings["expireDay"]}\"", page);
            Assert.Contains("name=\"DatabaseName\" value=\"Nornevel\"", page);

            settings["expireDay"] = "45";
            var form = new MultipartFormDataContent();
            // Every settings field is sent as a form field, with nulls sent as empty strings.
            foreach (var field in settings.Properties())
                form.Add(new StringContent((string)field.Value ?? ""), field.Name);
            // Random bytes as the logo, so the image served afterwards can match only if this
            // upload was stored.
            var logo = Guid.NewGuid().ToByteArray();
            form.Add(new ByteArrayContent(logo), "logo", "logo.png");

            var reply = await client.PostAsync("/Default/UpdateSetting", form);
            Assert.Equal(HttpStatusCode.Redirect, reply.StatusCode);
            Assert.Equal("/dash/settings", reply.Headers.Location.ToString());

            var saved = await Settings();
            Assert.Equal("45", (string)saved["expireDay"]);
            Assert.Equal("", (string)saved["databasePort"]);
            Assert.Equal("Server=127.0.0.1;", Connection.SepiNornevel()[..17]);
            Assert.Equal(logo, await client.GetByteArrayAsync("/Images/logo.png"));
        }
    }
}
