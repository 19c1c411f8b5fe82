using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// The program as Program.cs joins it, served in memory.
    /// </summary>
    public class AppFactory : WebApplicationFactory<Program>
    {
        public async Task<JObject> GetJson(string url)
        {
            var reply = await CreateClient().GetAsync(url);
            return JObject.Parse(await reply.Content.ReadAsStringAsync());
        }
    }
}
