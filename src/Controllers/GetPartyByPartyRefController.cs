/*
 * Serves POST api/GetPartyByPartyRef. After TokenValidation accepts the body, RepositoryParty
 * returns the Party rows for values.PartyRef, and they are wrapped in an ApplicationMessages
 * envelope. All responses use HTTP 200 and signal the outcome through Code: "200" for a non-empty
 * list, "202" for a null or empty one, "401" for a rejected token and "404" for any exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyByPartyRefController : ControllerBase
    {
        private readonly ILogger<GetPartyByPartyRefController> _logger;

        public GetPartyByPartyRefController(ILogger<GetPartyByPartyRefController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetPartyByPartyRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelPartyToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // values.PartyRef is passed as it is, null included. This action makes no
                    // check on it before the query.
                    List<Party> Result = await repository.GetPartyByPartyRef(values.PartyRef);
                    // Null and empty results are treated alike: both fall through to the 202
                    // response, with the result still placed in Object.
                    if (Result != null && Result.Count > 0)
                    {
                        message.Object = Result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    message.Object = Result;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // Only reached when TokenValidations returned false.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed"; message.IsOk = false;
                return Ok(message);
            }
            catch (Exception ex)
            {
                // Uses the inner exception's message when present, otherwise the outer one. Both
                // cases get Code "404".
                if (ex.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false; message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "404";
                    message.IsOk = false; message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }
            }
        }
    }
}
