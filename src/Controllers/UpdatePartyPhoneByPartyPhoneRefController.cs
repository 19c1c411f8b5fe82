/*
 * Handles POST api/UpdatePartyPhoneByPartyPhoneRef. The UpdatePartyPhoneByPartyPhoneRef body must
 * pass TokenValidation before RepositoryParty.UpdatePartyPhoneByPartyPhoneRef is called. The
 * repository's result is passed, with the request JSON, the operation name and a new request id,
 * to ApplicationResponseHandler, which forms the reply. All paths return HTTP 200 through Ok. The
 * outcome is in the body's IsOk and Code: 800 for a rejected token, 804 for any caught exception.
 */
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ResponeHandler;
using Newtonsoft.Json;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdatePartyPhoneByPartyPhoneRefController : ControllerBase
    {
            private readonly ILogger<UpdatePartyPhoneByPartyPhoneRefController> _logger;
            /// <summary>
            /// Writes the entry log of each request and the message of each failure.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyPhoneByPartyPhoneRefController(ILogger<UpdatePartyPhoneByPartyPhoneRefController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpPost(Name = "UpdatePartyPhoneByPartyPhoneRef")]
        public async Task<IActionResult> Post([FromBody] UpdatePartyPhoneByPartyPhoneRef values)
        {
            // Created fresh for every request and used only as ResponseHandler's id argument.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // Logged ahead of the token check, so even rejected bodies appear in the log.
            _log._CallMethod_("UpdatePartyPhoneByPartyPhoneRef | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // Each request gets its own repository instance.
                    RepositoryParty repository = new RepositoryParty();
                    var ResultRepository = repository.UpdatePartyPhoneByPartyPhoneRef(values);
                    // The success response is built wholly by ResponseHandler from these four
                    // inputs.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdatePartyPhoneByPartyPhoneRef", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // A failed token yields code 800 in the body with HTTP status 200.
                    message.Code = "800";
                    // The non-English text goes to ErrorMessage, while Object carries the English
                    // description.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyPhoneByPartyPhoneRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // An inner exception's message takes the place of the outer one in both the reply
                // and the log.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyPhoneByPartyPhoneRef | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // If nothing is wrapped, the exception's own message is used, and the code
                    // stays 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyPhoneByPartyPhoneRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
