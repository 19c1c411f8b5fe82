/*
 * Handles POST api/UpdatePartyByPartyRef. After TokenValidation accepts the ViewModelMainParty
 * body, the controller awaits RepositoryParty.UpdatePartyByPartyRef and then builds a fixed
 * success message itself, without ApplicationResponseHandler. Nothing from the repository call
 * appears in the reply. Every outcome returns HTTP 200 through Ok, and IsOk and Code carry the
 * result: 200 for success, 401 for a rejected token, 804 for any exception, including one raised
 * by the awaited update.
 */
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;
using LorviVan.ViewModels;
using System.Net;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using Newtonsoft.Json;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdatePartyByPartyRefController : ControllerBase
    {
            private readonly ILogger<UpdatePartyByPartyRefController> _logger;
            /// <summary>
            /// _CallMethod_ records the incoming request and _Logger_ records each failure; Post
            /// uses no other logging.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyByPartyRefController(ILogger<UpdatePartyByPartyRefController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [HttpPost(Name = "UpdatePartyByPartyRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelMainParty values)
        {
            ApplicationMessages message = new ApplicationMessages();

            // Logged before the token check, so rejected calls still leave their body in the log.
            _log._CallMethod_("UpdatePartyByPartyRef | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // Awaited, so a failing update throws here and lands in the catch instead of
                    // reporting success.
                    await repository.UpdatePartyByPartyRef(values);
                    message.Object = "Success";
                    message.IsOk = true;
                    // Casting HttpStatusCode.OK to int gives 200, so Code becomes the string
                    // "200".
                    message.Code = ((int)HttpStatusCode.OK).ToString();
                    message.ErrorMessage = "Success";
                    return Ok(message);
                }
                else
                {
                    // A rejected token gives code 401 in the body, with HTTP status 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // When an inner exception exists, its message is reported and the outer
                // exception's message is dropped.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // Without an inner exception, the exception's own message fills ErrorMessage
                    // and Object; code is 804 in both branches.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
