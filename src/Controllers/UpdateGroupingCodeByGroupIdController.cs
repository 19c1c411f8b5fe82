/*
 * Exposes a POST that updates a grouping code by group id, behind a token check. The body goes to
 * TokenValidation.TokenValidations first, and RepositoryGrouping.UpdateGroupingCodeByGroupId runs
 * only when that check passes. ApplicationResponseHandler then builds the reply from the
 * repository result, the serialized request, the operation name and a tracking id for this
 * request. A rejected check answers code 800 and an exception answers 804, both with HTTP 200.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdateGroupingCodeByGroupIdController : ControllerBase
    {
        private readonly ILogger<UpdateGroupingCodeByGroupIdController> _logger;
        private readonly LogWriter _log;

        public UpdateGroupingCodeByGroupIdController(ILogger<UpdateGroupingCodeByGroupIdController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }


        [HttpPost(Name = "UpdateGroupingCodeByGroupId")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModelGrouping values)
        {
            // A new GUID per request, passed to ResponseHandler on the success path to tie its
            // output to this call.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            // Unlike the token controllers, this logs the whole serialized body, not only a user
            // name.
            _log._CallMethod_("UpdateGroupingCodeByGroupId | " + Newtonsoft.Json.JsonConvert.SerializeObject(values));
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryGrouping repository = new RepositoryGrouping();
                    var result = await repository.UpdateGroupingCodeByGroupId(values);
                    ApplicationMessages messages = new ApplicationResponseHandler().ResponseHandler(result, Newtonsoft.Json.JsonConvert.SerializeObject(values), "UpdateGroupingCodeByGroupId", _trackId);
                    return Ok(messages);
                }
                // A rejected token answers code 800 with HTTP 200, and the repository is never
                // called.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";

                message.IsOk = false;
                _log._Logger_("UpdateGroupingCodeByGroupId | " + message.ErrorMessage);
                return Ok(message);
            }

            catch (Exception e)
            {
                // An inner exception's message is preferred; both branches answer code 804 with
                // HTTP 200 and log the text.
                if (e.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    _log._Logger_("UpdateGroupingCodeByGroupId | " + message.ErrorMessage);

                    return Ok(message);

                }
                message.Code = "804";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + e.Message;
                message.Object = "Application Error =>  " + e.Message;
                _log._Logger_("UpdateGroupingCodeByGroupId | " + message.ErrorMessage);

                return Ok(message);
            }


        }
    }
}
