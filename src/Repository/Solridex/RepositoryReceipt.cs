/*
 * Asks a remote receipt service about a user by POSTing a JSON body that carries only the
 * username, with every other field empty. The service's reply is deserialized into
 * ApplicationMessages and returned. A non-success status or any exception becomes a failed
 * ApplicationMessages with Code "404" instead of being thrown, so callers check IsOk rather than
 * catching.
 */
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using System.Text;

namespace LorviVan.Repository.Solridex
{
    public class RepositoryReceipt
    {
        public async Task<ApplicationMessages> GetReceipt(string username)
        {
            try
            {
                string url = "https://verify.receipts.example/api/Receipt";


                // A new HttpClient is created and disposed on each call.
                using (var httpClient = new HttpClient())
                {
                    ViewModelMyReceipt vm = new()
                    {
                        Username = username,
                        Password = "",
                        CompanyName = "",
                        Phone = "",
                        Url = "",
                        Date = "",
                        Number = ""
                    };
                    var json = JsonConvert.SerializeObject(vm);
                    var content = new StringContent(json, Encoding.UTF8, "application/json");

                    using (var response = await httpClient.PostAsync(url, content))
                    {
                        if (response.IsSuccessStatusCode)
                        {
                            var responseContent = await response.Content.ReadAsStringAsync();
                            // A body of JSON null deserializes to null, which is returned as is.
                            var responseObject = JsonConvert.DeserializeObject<ApplicationMessages>(responseContent);

                            return responseObject;
                        }
                    }
                }

                // Reached only when the status code is not a success; Code is "404" whatever
                // status the service actually sent.
                return new ApplicationMessages()
                {
                    Object = "Error : ",
                    IsOk = false,
                    Code = "404",
                    ErrorMessage = "Error "
                };
            }

            catch (Exception _Exception)
            {
                // Network, timeout and JSON errors all land here, with the exception message
                // copied into both Object and ErrorMessage.
                return new ApplicationMessages()
                {
                    Object = "Error : " + _Exception.Message,
                    IsOk = false,
                    Code = "404",
                    ErrorMessage = "Error " + _Exception.Message
                };
            }
        }
    }
}
