/*
 * Serves POST api/GetPartyByCode. It writes the requested party code through the injected
 * LogWriter, checks the token, then asks RepositoryParty for the PartyViewModels matching
 * values.PartyCode. Success returns the list in an ApplicationMessages envelope with Code "200".
 * An empty list, or an exception mentioning "Please Enter PartyCode", is turned into a body by
 * ApplicationResponseHandler and tagged with a per-request GUID. A rejected token gives "800" and
 * other exceptions give "804", all with HTTP 200.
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
using LorviVan.ViewModels.Nornevel;

namespace LorviVan.Controllers
{
    /// <summary>
    /// Endpoint that returns party details for a party code. It also writes the requested party code to
    /// the LogWriter before validation.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyByCodeController : ControllerBase
    {
        private readonly ILogger<GetPartyByCodeController> _logger;

        /// <summary>
        /// Injected alongside the logger. Only _CallMethod_ is called on it, once per request.
        /// </summary>
        private readonly LogWriter _log;

        public GetPartyByCodeController(ILogger<GetPartyByCodeController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }

        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
          [HttpPost(Name = "GetPartyByCode")]
        public async Task<IActionResult> Post([FromBody] GetPartyByCode values)
        {
            // _trackId is a fresh GUID per request. It goes to ResponseHandler only on the
            // not-found and missing-code paths.
            ApplicationMessages message = new ApplicationMessages(); string _trackId = Guid.NewGuid().ToString();
            // Holds the ResponseHandler output for the two failure paths. The message variable is
            // used for all other outcomes.
            ApplicationMessages messageResult = new ApplicationMessages();
            try
            {
                // The requested party code is logged before the token check, so rejected and
                // malformed calls are recorded too.
                _log._CallMethod_(JsonConvert.SerializeObject(new { PartyCode = values?.PartyCode }));

                // The null-conditional used for logging lets that step run for a null body. From
                // here on, values is dereferenced directly once the token passes.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    List<PartyViewModels> partyInformation = await repository.GetPartyByCode(values.PartyCode);

                    // If GetPartyByCode returned null, Any() would throw ArgumentNullException,
                    // and the request would end in the 804 branch.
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
                        string messageError = $"Application Error : Party Not Found";
                        messageResult = new ApplicationResponseHandler().ResponseHandler(messageError, JsonConvert.SerializeObject(values),  $"GetPartyByCode", _trackId);
                        return Ok(messageResult);
                    }
                }
                // Reached only when TokenValidations returned false. ErrorMessage holds a fixed
                // non-English text and Object holds an English one.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed"; message.IsOk = false;

                return Ok(message);
            }
            catch (Exception ex)
            {
                // Matches a shorter substring than the message written back, so any exception text
                // containing "Please Enter PartyCode" takes this path.
                if (ex.Message.Contains("Please Enter PartyCode"))
                {
                    string messageError = $"Application Error : Please Enter PartyCode";
                    messageResult = new ApplicationResponseHandler().ResponseHandler(messageError, JsonConvert.SerializeObject(values),  $"GetPartyByCode", _trackId);
                    return Ok(messageResult);
                }
                else
                {
                    // Reports the inner exception's message when one exists, otherwise the outer
                    // one, with Code "804".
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
