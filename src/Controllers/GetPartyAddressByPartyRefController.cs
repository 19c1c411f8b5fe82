/*
 * Serves POST api/GetPartyAddressByPartyRef. After TokenValidation accepts the body,
 * RepositoryParty returns the PartyAddress rows for values.PartyRef, which are wrapped in an
 * ApplicationMessages envelope. The HTTP status is always 200, and Code tells the outcome: "200"
 * for a non-empty list, "202" for a null or empty one, "401" for a rejected token and "404" for
 * any exception. For exceptions, the message (the inner one first) is copied into ErrorMessage and
 * Object.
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
using LorviVan.ViewModels.Nornevel;
using LorviVan.Model.Nornevel;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyAddressByPartyRefController : ControllerBase
    {
        private readonly ILogger<GetPartyAddressByPartyRefController> _logger;

        public GetPartyAddressByPartyRefController(ILogger<GetPartyAddressByPartyRefController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetPartyAddressByPartyRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelPartyToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // The conditional yields values.PartyRef in both cases, so a null PartyRef
                    // reaches the repository as null.
                    List<PartyAddress> Result = await repository.GetPartyAddressByPartyRef(values.PartyRef == null ? null : values.PartyRef);
                    if (Result != null && Result.Count > 0)
                    {
                        message.Object = Result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // The null or empty result is still placed in Object, so callers receive it
                    // alongside Code "202" and IsOk false.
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
                // Uses the inner exception's message when one exists, otherwise the outer message.
                // Both cases get Code "404".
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
