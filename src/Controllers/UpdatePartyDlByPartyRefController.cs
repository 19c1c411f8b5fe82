/*
 * Handles POST api/UpdatePartyDlByPartyRef; its route name is UpdatePartyDLByPartyRef. It
 * validates the token in a ViewModelMainParty body and awaits
 * RepositoryParty.UpdatePartyByPartyRef, the same repository method
 * UpdatePartyByPartyRefController calls. It then answers with a fixed success message it builds
 * itself. No ApplicationResponseHandler or request id is involved. Every branch returns HTTP 200,
 * and the body's Code is 200 on success, 401 for a rejected token and 804 for an exception.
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
    public class UpdatePartyDlByPartyRefController : ControllerBase
    {
            private readonly ILogger<UpdatePartyDlByPartyRefController> _logger;
            /// <summary>
            /// Used by Post to log the request on entry and each failure message.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePartyDlByPartyRefController(ILogger<UpdatePartyDlByPartyRefController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [HttpPost(Name = "UpdatePartyDLByPartyRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelMainParty values)
        {
            ApplicationMessages message = new ApplicationMessages();

            // The log entry uses the route name with the capital DL, not the class name.
            _log._CallMethod_("UpdatePartyDLByPartyRef | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    // The awaited call passes the whole ViewModelMainParty through. An exception
                    // from it skips the success lines below.
                    await repository.UpdatePartyByPartyRef(values);
                    message.Object = "Success";
                    message.IsOk = true;
                    // HttpStatusCode.OK cast to int is 200, which is stored as the text "200".
                    message.Code = ((int)HttpStatusCode.OK).ToString();
                    message.ErrorMessage = "Success";
                    return Ok(message);
                }
                else
                {
                    // Token failure is reported as code 401 in a 200 response.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePartyDLByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // If an inner exception is present, only its message reaches the reply and the
                // log.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePartyDLByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // Otherwise the top-level exception's message is used, again under code 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePartyDLByPartyRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
