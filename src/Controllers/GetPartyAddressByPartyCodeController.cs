/*
 * Serves POST api/GetPartyAddressByPartyCode. TokenValidation checks the request body, then
 * RepositoryParty looks up the party's addresses by values.Code, and the list is wrapped in an
 * ApplicationMessages envelope. Every path returns HTTP 200 through Ok(), so callers must read
 * Code and IsOk. On success Code is "200" and Object holds the address list. When nothing is found
 * or the party code is missing, the body is the ResponseHandler result. A rejected token gives
 * "800", and any other exception gives "804".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyAddressByPartyCodeController : ControllerBase
    {
        private readonly ILogger<GetPartyAddressByPartyCodeController> _logger;

        public GetPartyAddressByPartyCodeController(ILogger<GetPartyAddressByPartyCodeController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetPartyAddressByPartyCode")]
        public async Task<IActionResult> Post([FromBody] GetPartyAddressByPartyCode values)
        {
            // A new GUID is made for each request. It is passed to ResponseHandler, together with
            // the serialized request body, only on the failure paths.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // If the repository returned null instead of a list, Any() would throw
                    // ArgumentNullException, and the request would end in the generic 804 branch.
                    List<VMPartyAddress> partyInformation = await repository.GetPartyAddressByPartyCode(values.Code);

                    if (partyInformation.Any())
                    {
                        message.Object = partyInformation;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";

                        return Ok(message);
                    }
                    else
                    {
                        // An empty list counts as not found. The body is whatever ResponseHandler
                        // builds from the error text, the serialized request, the operation name
                        // and the track id.
                        string messageError = $"Application Error : Party Not Found";
                        var createFailureLog = new ApplicationResponseHandler().ResponseHandler(messageError, JsonConvert.SerializeObject(values),  $"GetPartyAddressByPartyCode", _trackId);
                        return Ok(createFailureLog);
                    }
                }
                // Reached only when TokenValidations returned false. ErrorMessage carries a fixed
                // non-English text and Object carries an English one.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed"; message.IsOk = false;

                return Ok(message);
            }
            catch (Exception ex)
            {
                // Exceptions are told apart by a substring of their message. One containing this
                // text goes to ResponseHandler instead of producing the 804 envelope.
                if (ex.Message.Contains("Application Error : Please Enter PartyCode"))
                {
                    string messageError = $"Application Error : Please Enter PartyCode";
                    var createFailureLog = new ApplicationResponseHandler().ResponseHandler(messageError, JsonConvert.SerializeObject(values),  $"GetPartyPartyPhonePartyAddressByCode", _trackId);
                    return Ok(createFailureLog);
                }
                else
                {
                    // When an inner exception exists, its message is reported instead of the outer
                    // one. Otherwise both branches build the same 804 body.
                    if (ex.InnerException != null)
                    {
                        message.Code = "804";
                        message.IsOk = false; message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                        message.Object = "Application Error =>  " + ex.InnerException.Message;
                        return Ok(message);
                    }
                    else
                    {
                        message.Code = "804";
                        message.IsOk = false; message.ErrorMessage = "Application Error =>  " + ex.Message;
                        message.Object = "Application Error =>  " + ex.Message;
                        return Ok(message);
                    }
                }
            }
        }
    }
}
