/*
 * Handles POST api/UpdateQuotationByNumber. The UpdateQuotationByNumber body must pass
 * TokenValidation before RepositoryQuotation.UpdateQuotationByNumber runs.
 * ApplicationResponseHandler receives that result, the serialized request, the operation name and
 * a new request id, and returns the ApplicationMessages sent to the caller. Every path replies
 * with HTTP 200 through Ok. IsOk and Code carry the outcome: 800 when the token is rejected, 804
 * when an exception is caught.
 */
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ResponeHandler;
using Newtonsoft.Json;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdateQuotationByNumberController : ControllerBase
    {
            private readonly ILogger<UpdateQuotationByNumberController> _logger;
            /// <summary>
            /// Post's only logger: _CallMethod_ on entry with the request body and _Logger_ for
            /// each error message.
            /// </summary>
            private readonly LogWriter _log;

            public UpdateQuotationByNumberController(ILogger<UpdateQuotationByNumberController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [HttpPost(Name = "UpdateQuotationByNumber")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] UpdateQuotationByNumber values)
        {
            // Generated per call and handed to ResponseHandler as the request id.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // The request is logged before validation, so rejected requests are recorded too.
            _log._CallMethod_("UpdateQuotationByNumber | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // A fresh quotation repository is made for each request.
                    RepositoryQuotation repository = new RepositoryQuotation();
                    var ResultRepository = repository.UpdateQuotationByNumber(values);
                    // The reply on success is exactly what ResponseHandler builds; the request is
                    // serialized again for it.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdateQuotationByNumber", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // Code 800 signals the failed token check, while the HTTP status remains 200.
                    message.Code = "800";
                    // ErrorMessage receives the non-English text, and Object the English
                    // description of the same failure.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdateQuotationByNumber | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // A wrapped exception's inner message is reported instead of the outer one.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdateQuotationByNumber | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // Without an inner exception, the caught exception's message is used; both
                    // branches report 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdateQuotationByNumber | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
