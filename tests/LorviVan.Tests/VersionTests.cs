/*
 * Checks /api/GetVersion in both its forms. A GET reports the newest ERP version from FMK.Version
 * as "object" and the program assembly's version in "errorMessage". A POST with version parts
 * succeeds only with the right password.
 */
namespace LorviVan.Tests
{
    /// <summary>
    /// The program's version and the ERP's, read from FMK.Version.
    /// </summary>
    public class VersionTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public VersionTests(AppFactory app)
        {
            _app = app;
        }

        [Fact]
        public async Task GetVersionReportsTheProgramsAndTheNewestErpVersion()
        {
            _app.Execute("INSERT INTO FMK.Version (VersionID, Major, Minor, Build, Revision, CreationDate) VALUES (@VersionID, @Major, @Minor, @Build, @Revision, @CreationDate)",
                new[]
                {
                    new { VersionID = 1, Major = 4, Minor = 9, Build = 1, Revision = 3, CreationDate = new DateTime(2025, 1, 1) },
                    new { VersionID = 2, Major = 5, Minor = 2, Build = 0, Revision = 7, CreationDate = new DateTime(2026, 1, 1) },
                });

            var reply = await _app.GetJson("/api/GetVersion");

            Assert.Equal("200", (string)reply["code"]);
            Assert.Equal("5.2.0.7", (string)reply["object"]);
            Assert.Equal(typeof(Program).Assembly.GetName().Version.ToString(), (string)reply["errorMessage"]);
        }

        [Fact]
        public async Task ChangingTheVersionTakesItsPassword()
        {
            // A POST to the same route carries the four version parts and a password; a wrong
            // password gives 404 and the message checked below.
            var reply = await _app.Post("/api/GetVersion", new { Major = 2, Minor = 0, Build = 0, Revision = 0, Password = "wrong" });

            Assert.Equal("404", (string)reply["code"]);
            Assert.Equal("Application Error => Password Incorrect", (string)reply["errorMessage"]);

            // With the accepted password the same request answers 200.
            var changed = await _app.Post("/api/GetVersion", new { Major = 2, Minor = 0, Build = 0, Revision = 0, Password = "CHANGE_ME_VERSION_PASSWORD" });
            Assert.Equal("200", (string)changed["code"]);
        }
    }
}
