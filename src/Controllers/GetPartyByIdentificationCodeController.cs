/*
 * Serves POST api/GetPartyByIdentificationCode. Once TokenValidation accepts the body,
 * RepositoryParty looks up a single Party by values.PartyIdentificationCode, and the result is
 * wrapped in an ApplicationMessages envelope. Unlike the other actions shown, this one is
 * synchronous and tests the result for null rather than for an empty list. Every response is HTTP
 * 200, with the outcome in Code: "200" found, "202" null, "401" token rejected, "404" exception.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyByIdentificationCodeController : ControllerBase
    {
        private readonly ILogger<GetPartyByIdentificationCodeController> _logger;

        public GetPartyByIdentificationCodeController(ILogger<GetPartyByIdentificationCodeController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetPartyByIdentificationCode")]
        public IActionResult Post([FromBody] ViewModelPartyToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // The repository call is synchronous, so it runs on the request thread with no
                    // await.
                    Party Result = repository.GetPartyByIdentificationCode(values.PartyIdentificationCode);
                    if (Result != null)
                    {
                        message.Object = Result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // A null Party is still assigned to Object, so the body carries a null payload
                    // with Code "202".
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
                // Any exception becomes Code "404". The inner exception's message is preferred
                // when present.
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
