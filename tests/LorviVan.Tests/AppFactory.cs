using System.Net.Http.Json;
using System.Data.SqlClient;
using Dapper;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;
using LorviVan.Database;
using LorviVan.Repository;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LorviVan.Tests
{
    /// <summary>
    /// The program as Program.cs joins it, served in memory, on an ERP database of its own: a new
    /// folder of the SQL Server stand-in for each test class.
    /// </summary>
    public partial class AppFactory : WebApplicationFactory<Program>
    {
        public static string LicensePath => Path.Combine(AppContext.BaseDirectory, "Configuration", "Token.License");

        private string _token;

        public AppFactory()
        {
            Environment.SetEnvironmentVariable("SQLSERVER_STANDIN_DIR", Path.Combine(Path.GetTempPath(), "lorvivan-tests", Guid.NewGuid().ToString("N")));
        }

        public async Task<JObject> GetJson(string url)
        {
            var reply = await CreateClient().GetAsync(url);
            return JObject.Parse(await reply.Content.ReadAsStringAsync());
        }

        public async Task<JObject> Post(string url, object body)
        {
            var reply = await CreateClient().PostAsJsonAsync(url, body);
            return JObject.Parse(await reply.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// An API token, reached as the program allows: GET api/Token creates the licence, its
        /// username activates it through api/TokenValidation, which answers with the password,
        /// and POST api/Token issues the token. The username is read from the licence with the
        /// program's own DecryptString.
        /// </summary>
        public async Task<string> Token()
        {
            if (_token != null)
                return _token;
            File.Delete(LicensePath);
            await GetJson("/api/Token");
            var username = TokenValidation.DecryptString(File.ReadAllText(LicensePath).Split('&')[4]);
            var activation = await Post("/api/TokenValidation", new { Username = username });
            var issued = await Post("/api/Token", new { Username = username, Password = (string)activation["object"] });
            return _token = (string)issued["object"];
        }

        /// <summary>
        /// Runs SQL on the ERP database through the SQL Server stand-in, as the program's
        /// connection does; tests insert the ERP rows they need with it.
        /// </summary>
        public int Execute(string sql, object param = null)
        {
            using var connection = new SqlConnection(Connection.SepiNornevel());
            return connection.Execute(sql, param);
        }

        public List<T> Query<T>(string sql, object param = null)
        {
            using var connection = new SqlConnection(Connection.SepiNornevel());
            return connection.Query<T>(sql, param).ToList();
        }
    }
}
