/*
 * Walks one licence through its whole life over HTTP, with each step depending on the file state
 * left by the one before. With no licence file, a token request fails. A GET to /api/Token writes
 * a file of six '&'-separated encrypted fields. Posting the file's username to
 * /api/TokenValidation activates it and returns a 64-character password. That username and
 * password then get a token that TokenValidation.TokenValidations accepts. The other tests check
 * that API routes answer 401 for unusable tokens, and how DecryptString handles damaged input.
 */
using LorviVan.Repository;

namespace LorviVan.Tests
{
    /// <summary>
    /// The licence is created, activated, and gives the API token.
    /// </summary>
    public class LicenceTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public LicenceTests(AppFactory app)
        {
            _app = app;
        }

        [Fact]
        public async Task LicenceIsCreatedActivatedAndIssuesTheToken()
        {
            // Deleting the file puts the server in the no-licence state, whatever an earlier test
            // or run left behind.
            File.Delete(AppFactory.LicensePath);
            var none = await _app.Post("/api/Token", new { Username = "x", Password = "y" });
            Assert.Equal("No Found License", (string)none["errorMessage"]);

            var created = await _app.GetJson("/api/Token");
            Assert.Equal("Token Generate", (string)created["object"]);
            var parts = File.ReadAllText(AppFactory.LicensePath).Split('&');
            Assert.Equal(6, parts.Length);
            // Field 4 holds the username and field 3 the activation flag, which is still "False"
            // right after creation.
            var username = TokenValidation.DecryptString(parts[4]);
            Assert.StartsWith("SP-", username);
            Assert.Equal("False", TokenValidation.DecryptString(parts[3]));

            // Before activation even the right username gets code 202 with the offline message
            // rather than a token.
            var inactive = await _app.Post("/api/Token", new { Username = username, Password = "" });
            Assert.Equal("202", (string)inactive["code"]);
            Assert.Equal("Web Services Has Offline Please Active", (string)inactive["object"]);

            var wrongUser = await _app.Post("/api/TokenValidation", new { Username = username + "0" });
            Assert.Equal("202", (string)wrongUser["code"]);

            var activated = await _app.Post("/api/TokenValidation", new { Username = username });
            var password = (string)activated["object"];
            Assert.Equal(64, password.Length);
            // A second validation of an already active licence returns "Success", not the password
            // again.
            var online = await _app.Post("/api/TokenValidation", new { Username = username });
            Assert.Equal("WebServices Online", (string)online["errorMessage"]);
            Assert.Equal("Success", (string)online["object"]);

            // A wrong password is refused with 203, which tells it apart from the 202 of an
            // inactive licence.
            var wrongPassword = await _app.Post("/api/Token", new { Username = username, Password = password + "0" });
            Assert.Equal("203", (string)wrongPassword["code"]);

            var issued = await _app.Post("/api/Token", new { Username = username, Password = password });
            Assert.Equal("200", (string)issued["code"]);
            Assert.True(TokenValidation.TokenValidations(new ViewModels.Ixvira.ViewModelsToken { Token = (string)issued["object"] }));
        }

        [Fact]
        public async Task ApiRoutesAnswerTheTokenFailureCodeUnlessTheTokenIsGood()
        {
            var token = await _app.Token();
            // Besides null, empty and plain text, the last value decrypts without error but is not
            // a token the server issued; all four must give 401.
            foreach (var bad in new[] { null, "", "not-a-token", TokenValidation.EncryptString("someone|x|1") })
            {
                var refused = await _app.Post("/api/GetItem", new { Token = bad });
                Assert.Equal("401", (string)refused["code"]);
            }
            var passed = await _app.Post("/api/GetItem", new { Token = token });
            // The good token only has to get past the token check, so any code other than 401
            // passes.
            Assert.NotEqual("401", (string)passed["code"]);
        }

        [Fact]
        public void DecryptStringCopesWithNullAndDamagedInput()
        {
            // Null, non-Base64 text and well-formed Base64 that does not decrypt all give an empty
            // string rather than an exception.
            Assert.Equal("", TokenValidation.DecryptString(null));
            Assert.Equal("", TokenValidation.DecryptString("%%%"));
            Assert.Equal("", TokenValidation.DecryptString(Convert.ToBase64String(new byte[40])));
            var cipher = TokenValidation.EncryptString("637000000000000000");
            // The cipher must not contain '&', because the licence file uses '&' to separate its
            // fields.
            Assert.DoesNotContain("&", cipher);
            Assert.Equal("637000000000000000", TokenValidation.DecryptString(cipher));
        }
    }
}
