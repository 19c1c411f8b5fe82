/*
 * Sends HTTP requests to two remote services: one to list, create and reply to support tickets,
 * and one to fetch sliders and updates. Each method reads its base address from
 * NornevelConfiguration when it is called, builds a fresh request, and parses the reply body as an
 * ApplicationMessages envelope whose IsOk flag decides success. The methods share no state and
 * need no call order. Failures come back as return values, not exceptions: Code "202" when the
 * server answers but is not OK, and "404" for anything thrown, including non-2xx statuses.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira.ViewModelTicket;

namespace LorviVan.Repository.Solridex;

/// <summary>
/// Every method sends one POST or GET and reduces the reply to an ApplicationMessages; only
/// GetListTicket returns null instead. The ticket calls go to the ticket server (setting
/// TicketServer) and the slider and update calls to the update server (setting UpdateServer).
/// </summary>
public class RepositoryTicket
{
    /// <summary>
    /// Returns the deserialized list only when the envelope is OK. An HTTP error, an IsOk of false,
    /// an unparsable body or any exception all yield null. A successful call with no tickets gives
    /// an empty list rather than null.
    /// </summary>
    public async Task<List<ViewModelTicketing>> GetListTicket(Guid id)
    {
        try
        {
            string url = NornevelConfiguration.GetNornevelConfiguration().TicketServer + "/api/GetTickets";
            // A new HttpClient is made on every call and disposed when the call ends.
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            // The JSON body is built by concatenation, with Title and Description left empty so
            // that only UserId filters the list. A Guid's default string holds only hex digits and
            // hyphens, so it needs no escaping. Passing null as the encoding leaves StringContent
            // on its UTF-8 default.
            var content = new StringContent("{\"Title\": " +
                                            "\"\"," +
                                            "\"Description\": " +
                                            "\"\"," +
                                            "\"UserId\":" +
                                            "\"" + id.ToString() + "\"" +
                                            "}", null, "application/json");
            request.Content = content;
            var response = await client.SendAsync(request);
            // Any non-2xx status throws here and ends in the catch block, so the envelope is read
            // only from successful replies.
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync();
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationMessages>(responseBody);
            if (result != null && result.IsOk)
            {
                List<ViewModelTicketing> returnValue =
                    Newtonsoft.Json.JsonConvert.DeserializeObject<List<ViewModelTicketing>>(result.Object.ToString());
                return returnValue;
            }
            return null;
        }
        catch (Exception)
        {
            return null;
        }
    }

    public async Task<ApplicationMessages> GenerateTicket(ViewModelTicketing value)
    {
        try
        {
            string url = NornevelConfiguration.GetNornevelConfiguration().TicketServer + "/api/CreateTicket";
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            // Title and Description go through JsonConvert.ToString, which adds quotes and escapes
            // the text, and null becomes an empty string. For example, a title of He said "hi" is
            // sent as "He said \"hi\"".
            var content = new StringContent("{\"Title\": " +
                                            Newtonsoft.Json.JsonConvert.ToString(value.Title ?? "") + "," +
                                            "\"Description\": " +
                                            Newtonsoft.Json.JsonConvert.ToString(value.Description ?? "") + "," +
                                            "\"UserId\": " +
                                            "\"" + value.UserId + "\"" +
                                            "}", null, "application/json");
            request.Content = content;
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync();
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationMessages>(responseBody);
            if (result != null && result.IsOk)
            {
                // On success the server's own Object is dropped and replaced by the fixed
                // "Success" text with Code "200".
                return new ApplicationMessages()
                {
                    Object = "Success",
                    IsOk = true,
                    Code = "200",
                    ErrorMessage = "Success"
                };
            }
            // The result can be null, for example when the body is the JSON literal null. The ?.
            // operator then yields an empty message, giving ErrorMessage "Error " and Object
            // "Error : ".
            return new ApplicationMessages() { Object = "Error : " + result?.ErrorMessage, IsOk = false, Code = "202", ErrorMessage = "Error " + result?.ErrorMessage };
        }
        catch (Exception ex)
        {
           // Timeouts, connection failures, non-2xx statuses and malformed JSON all land here with
           // Code "404". Only the exception message tells them apart.
           return new ApplicationMessages()
           {
               Object = "Error : "+ex.Message,
               IsOk = false,
               Code = "404",
               ErrorMessage = "Error " + ex.Message
           };
        }
    }

    public async Task<ApplicationMessages> UpdateTicket(ViewModelTicketing value)
    {
        try
        {
            // Posts a reply to an existing ticket while reusing ViewModelTicketing. Description is
            // sent as Message and Id as TicketId, while Title is not sent.
            string url = NornevelConfiguration.GetNornevelConfiguration().TicketServer + "/api/CreateTicketReplay";
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Post, url);
            // Only the Message text is escaped. UserId and Id are placed between plain quotes as
            // their string forms.
            var content = new StringContent("{\"Message\": " +
                                            Newtonsoft.Json.JsonConvert.ToString(value.Description ?? "") + "," +
                                            "\"UserId\": " +
                                            "\"" + value.UserId + "\"," +
                                            "\"TicketId\":" +
                                            "\"" + value.Id.ToString() + "\"" +
                                            "}", null, "application/json");
            request.Content = content;
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync();
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationMessages>(responseBody);
            if (result != null && result.IsOk)
            {
                // As in GenerateTicket, a successful reply keeps none of the server's Object, only
                // the fixed success values.
                return new ApplicationMessages()
                {
                    Object = "Success",
                    IsOk = true,
                    Code = "200",
                    ErrorMessage = "Success"
                };
            }
            // Same refusal shape as GenerateTicket: Code "202", with the server's ErrorMessage
            // appended when the envelope parsed.
            return new ApplicationMessages()
            {
                Object = "Error : " + result?.ErrorMessage,
                IsOk = false,
                Code = "202",
                ErrorMessage = "Error " + result?.ErrorMessage
            };
        }
        catch (Exception ex)
        {
            // Any exception from building, sending or parsing the reply ends here as Code "404".
            return new ApplicationMessages()
            {
                Object = "Error : " + ex.Message,
                IsOk = false,
                Code = "404",
                ErrorMessage = "Error " + ex.Message
            };
        }
    }

    /// <summary>
    /// Sends a bodiless GET to the update server. Unlike the ticket calls, a successful reply
    /// passes the server's Object through unchanged.
    /// </summary>
    public async Task<ApplicationMessages> GetSliders()
    {
        try
        {
            string url = NornevelConfiguration.GetNornevelConfiguration().UpdateServer + "/api/GetSliders";
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync();
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationMessages>(responseBody);
            if (result != null && result.IsOk)
            {
                // Object is forwarded in whatever form the deserializer produced, so callers must
                // convert it to slider data themselves.
                return new ApplicationMessages()
                {
                    Object = result.Object,
                    IsOk = true,
                    Code = "200",
                    ErrorMessage = "Success"
                };
            }
            // A reply with IsOk false, or a body that deserializes to null, gives Code "202".
            return new ApplicationMessages()
            {
                Object = "Error : " + result?.ErrorMessage,
                IsOk = false,
                Code = "202",
                ErrorMessage = "Error " + result?.ErrorMessage
            };
        }
        catch (Exception ex)
        {
            return new ApplicationMessages()
            {
                Object = "Error : " + ex.Message,
                IsOk = false,
                Code = "404",
                ErrorMessage = "Error " + ex.Message
            };
        }
    }

    /// <summary>
    /// Same request and envelope handling as GetSliders, differing only in the path on the update
    /// server.
    /// </summary>
    public async Task<ApplicationMessages> GetUpdates()
    {
        try
        {
            string url = NornevelConfiguration.GetNornevelConfiguration().UpdateServer + "/api/GetUpdates";
            using var client = new HttpClient();
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            var response = await client.SendAsync(request);
            response.EnsureSuccessStatusCode();
            var responseBody = await response.Content.ReadAsStringAsync();
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<ApplicationMessages>(responseBody);
            if (result != null && result.IsOk)
            {
                // The server's Object is forwarded as received, and Code and ErrorMessage are
                // replaced with fixed success values.
                return new ApplicationMessages()
                {
                    Object = result.Object,
                    IsOk = true,
                    Code = "200",
                    ErrorMessage = "Success"
                };
            }
            // Returned when the update server answers with a 2xx status but its envelope is
            // missing or not OK.
            return new ApplicationMessages()
            {
                Object = "Error : " + result?.ErrorMessage,
                IsOk = false,
                Code = "202",
                ErrorMessage = "Error " + result?.ErrorMessage
            };
        }
        catch (Exception ex)
        {
            // Exceptions, including those from EnsureSuccessStatusCode, are reported as Code "404"
            // with the exception text in both Object and ErrorMessage.
            return new ApplicationMessages()
            {
                Object = "Error : " + ex.Message,
                IsOk = false,
                Code = "404",
                ErrorMessage = "Error " + ex.Message
            };
        }

    }
}
