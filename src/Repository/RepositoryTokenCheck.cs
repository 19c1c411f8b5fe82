/*
 * Posts a username to the configured token server and turns the server's reply into a
 * ViewModelTokenCheck, returning null whenever the call fails or the reply is not marked as ok.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PuppeteerSharp;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Data.SqlClient;
using System.Net.Http;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace LorviVan.Repository
{
    public class RepositoryTokenCheck
    {
        /// <summary>
        /// Any failure, whether a network error, a bad status or unparseable JSON, ends in the
        /// catch block and yields null.
        /// </summary>
        public async Task<ViewModelTokenCheck> GetToken(string username)
        {
            try
            {
                if (username == null)
                {
                    return null;
                }
                var httpClient = new HttpClient();
                var request = new HttpRequestMessage(HttpMethod.Post, NornevelConfiguration.GetNornevelConfiguration().TokenServer + "/api/v2/GetToken/GetToken");
                // The username is sent as a JSON object with a single Token property.
                var content = new StringContent(JsonConvert.SerializeObject(new { Token = username }), null, "application/json");
                request.Content = content;
                var response = await httpClient.SendAsync(request);
                // A non-success status throws here, which the catch turns into null.
                response.EnsureSuccessStatusCode();
                var resG = await response.Content.ReadAsStringAsync();
                var res = JsonConvert.DeserializeObject<ApplicationMessages>(resG);
                if (res != null)
                {
                    if (res.IsOk == true)
                    {
                        // The reply's Object is written back to text and parsed again as the view
                        // model.
                        var user = JsonConvert.DeserializeObject<ViewModelTokenCheck>(res.Object.ToString());
                        return user;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }
    }
}
