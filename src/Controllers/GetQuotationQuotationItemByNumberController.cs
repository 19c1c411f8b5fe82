/*
 * Serves a POST endpoint that logs the incoming body, checks its token and returns the quotation
 * items matching the body's Number from RepositoryQuotation. The constructor takes an injected
 * LogWriter as well as ILogger, so LogWriter must be resolvable from dependency injection for the
 * controller to be built. Results go out with HTTP 200 in an ApplicationMessages envelope, with
 * code 800 for a rejected token and 804 for exceptions, and a ResponseHandler-built envelope when
 * the repository returns null.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks.Dataflow;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.Repository;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]

    public class GetQuotationQuotationItemByNumberController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByNumberController> _logger;
        private readonly LogWriter _log;
        public GetQuotationQuotationItemByNumberController(ILogger<GetQuotationQuotationItemByNumberController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }

        [HttpPost(Name = "GetQuotationQuotationItemByNumber")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The body is serialised and logged before the token check, so requests with
                // rejected tokens are logged too.
                _log._CallMethod_(JsonConvert.SerializeObject(values));
                if (TokenValidation.TokenValidations(values))

                {
                    RepositoryQuotation _Repository = new RepositoryQuotation();
                    // Number is converted to a string for the repository lookup.
                    var result = await _Repository.GetQuotationQuotationItemByNumber(values.Number.ToString());

                    // Only null counts as not found; an empty result still returns code 200 with
                    // IsOk true.
                    if (result != null)
                    {
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        message.IsOk = true;
                        message.Object = result;
                        return Ok(message);
                    }
                    else
                    {
                        // The handler gets the error text, the serialised body, the action name
                        // and the per-request track id.
                        string _processresulterror = "Application Error : Number And PartyCode Is Null";
                        ApplicationMessages errorapplication = new ApplicationResponseHandler().ResponseHandler(_processresulterror, Newtonsoft.Json.JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByNumber", _trackId);
                        return Ok(errorapplication);
                    }


                }
                else
                {
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {
                // Prefers the inner exception message; both branches use code 804.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }
            }
        }
    }
}
