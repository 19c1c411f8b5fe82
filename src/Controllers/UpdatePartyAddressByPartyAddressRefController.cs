/*
 * Handles POST api/UpdatePartyAddressByPartyAddressRef. The UpdatePartyAddressByPartyAddressRef
 * body is checked by TokenValidation, then passed to
 * RepositoryParty.UpdatePartyAddressByPartyAddressRef. ApplicationResponseHandler converts the
 * repository result, the serialized request and a per-call id into the ApplicationMessages reply.
 * Every outcome is sent with Ok, so success and failure differ only in the body's IsOk and Code:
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
    public class UpdatePartyAddressByPartyAddressRefController : ControllerBase
    {
            private readonly ILogger<UpdatePartyAddressByPartyAddressRefController> _logger;
            /// <summary>
            /// Post writes through this: _CallMethod_ logs the request and _Logger_ logs each error
            /// message.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyAddressByPartyAddressRefController(ILogger<UpdatePartyAddressByPartyAddressRefController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpPost(Name = "UpdatePartyAddressByPartyAddressRef")]
        public async Task<IActionResult> Post([FromBody] UpdatePartyAddressByPartyAddressRef values)
        {
            // Generated once per call and passed on to ResponseHandler.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // The request body is written to the log before the token check, so rejected requests
            // are logged too.
            _log._CallMethod_("UpdatePartyAddressByPartyAddressRef | " + JsonConvert.SerializeObject(values));

            try
            {
                // The repository is reached only when this check passes.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    var ResultRepository = repository.UpdatePartyAddressByPartyAddressRef(values);
                    // ResponseHandler alone decides the success reply's contents; the controller
                    // adds nothing to it.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdatePartyAddressByPartyAddressRef", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // Token failure here uses code 800, and the HTTP status is still 200.
                    message.Code = "800";
                    // ErrorMessage carries the non-English text, while Object keeps the English
                    // description.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyAddressByPartyAddressRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // An inner exception's message replaces the outer one in the reply and the log.
                // The outer message is not reported.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyAddressByPartyAddressRef | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // With no inner exception, the exception's own message fills both ErrorMessage
                    // and Object under code 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyAddressByPartyAddressRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
