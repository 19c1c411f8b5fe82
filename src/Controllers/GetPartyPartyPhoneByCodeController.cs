/*
 * Serves POST api/GetPartyPartyPhoneByCode. After TokenValidation accepts the body,
 * RepositoryParty.GetPartyPartyPhoneByCode returns Party records for values.PartyCode, and they
 * are wrapped in an ApplicationMessages envelope. Every response is HTTP 200, and Code tells the
 * outcome: "200" for a non-empty list, "202" for null or empty, "401" for a rejected token and
 * "404" for any exception.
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
    public class GetPartyPartyPhoneByCodeController : ControllerBase
    {
        private readonly ILogger<GetPartyPartyPhoneByCodeController> _logger;

        public GetPartyPartyPhoneByCodeController(ILogger<GetPartyPartyPhoneByCodeController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetPartyPartyPhoneByCode")]
        public async Task<IActionResult> Post([FromBody] ViewModelPartyToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // The result is typed as List<Party>. PartyCode is passed on without a null or
                    // empty check in this action.
                    List<Party> Result = await repository.GetPartyPartyPhoneByCode(values.PartyCode);
                    // Null and empty are treated alike and lead to the 202 response, where Object
                    // still carries the result.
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
