/*
 * Handles POST api/UpdatePartyByCode: the UpdatePartyByCode body passes TokenValidation before
 * RepositoryParty.UpdatePartyByCode is called. The repository result, the serialized request, the
 * operation name and a new request id go to ApplicationResponseHandler, which produces the reply.
 * Every branch answers through Ok with HTTP 200. The body's IsOk and Code tell the cases apart:
 * 800 for a rejected token, 804 for an exception.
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
    public class UpdatePartyByCodeController : ControllerBase
    {
            private readonly ILogger<UpdatePartyByCodeController> _logger;
            /// <summary>
            /// Logging wrapper used by Post for both the request record and the error records.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyByCodeController(ILogger<UpdatePartyByCodeController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpPost(Name = "UpdatePartyByCode")]
        public async Task<IActionResult> Post([FromBody] UpdatePartyByCode values)
        {
            // A new GUID for each call, used only as the id argument to ResponseHandler.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // Logs the request as JSON ahead of validation, so every request is recorded whatever
            // its outcome.
            _log._CallMethod_("UpdatePartyByCode | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // A repository is created per request and is not shared between calls.
                    RepositoryParty repository = new RepositoryParty();
                    var ResultRepository = repository.UpdatePartyByCode(values);
                    // The success body comes entirely from ResponseHandler.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdatePartyByCode", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // A rejected token yields code 800 inside a 200 response.
                    message.Code = "800";
                    // The non-English text goes to ErrorMessage; Object holds the English
                    // equivalent.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // Only the inner exception's message is surfaced when one exists; the outer
                // message is discarded.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // Otherwise the exception's own message is used; either way the code is 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
