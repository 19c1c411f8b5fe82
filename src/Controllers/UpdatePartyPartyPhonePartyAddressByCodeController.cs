/*
 * Handles POST api/UpdatePartyPartyPhonePartyAddressByCode. The
 * UpdatePartyPartyPhonePartyAddressByCode body is checked by TokenValidation and then given to
 * RepositoryParty.UpdatePartyPartyPhonePartyAddressByCode. ApplicationResponseHandler turns that
 * result, the serialized request, the operation name and a fresh request id into the reply. Every
 * outcome goes back through Ok with HTTP 200, so clients must inspect IsOk and Code: 800 means the
 * token was rejected and 804 means an exception was caught.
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
    public class UpdatePartyPartyPhonePartyAddressByCodeController : ControllerBase
    {
            private readonly ILogger<UpdatePartyPartyPhonePartyAddressByCodeController> _logger;
            /// <summary>
            /// Post's logger: _CallMethod_ writes the request on entry and _Logger_ writes each
            /// error text.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyPartyPhonePartyAddressByCodeController(ILogger<UpdatePartyPartyPhonePartyAddressByCodeController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpPost(Name = "UpdatePartyPartyPhonePartyAddressByCode")]
        public async Task<IActionResult> Post([FromBody] UpdatePartyPartyPhonePartyAddressByCode values)
        {
            // One id per call, passed to ResponseHandler alongside the request JSON.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // The whole request is logged before validation, so rejected requests are recorded as
            // well.
            _log._CallMethod_("UpdatePartyPartyPhonePartyAddressByCode | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // A new repository for each request; the controller stores none between calls.
                    RepositoryParty repository = new RepositoryParty();
                    var ResultRepository = repository.UpdatePartyPartyPhonePartyAddressByCode(values);
                    // The request is serialized again because ResponseHandler takes its JSON text;
                    // the reply is whatever the handler returns.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdatePartyPartyPhonePartyAddressByCode", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // Code 800 marks the rejected token, while the HTTP status stays 200.
                    message.Code = "800";
                    // ErrorMessage holds the non-English text; Object keeps the English wording of
                    // the same failure.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyPartyPhonePartyAddressByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // When the exception wraps another, the inner message is reported and the outer
                // one is not.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyPartyPhonePartyAddressByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // With no inner exception, the caught exception's own message is reported;
                    // both branches use code 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyPartyPhonePartyAddressByCode | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
