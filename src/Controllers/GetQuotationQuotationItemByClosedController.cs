/*
 * Serves a POST endpoint that checks the request token and then fetches quotation items filtered
 * by the Closed value from the ViewModeInvoice body through RepositoryQuotation. Results, empty
 * results, rejected tokens and exceptions all return HTTP 200 with an ApplicationMessages
 * envelope, and its Code (200, 202, 401 or 404) and IsOk carry the outcome.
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

    public class GetQuotationQuotationItemByClosedController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByClosedController> _logger;
        public GetQuotationQuotationItemByClosedController(ILogger<GetQuotationQuotationItemByClosedController> logger)
        {
            _logger = logger;
        }





        [HttpPost(Name = "GetQuotationQuotationItemByClosed")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
             

            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryQuotation _Repository = new RepositoryQuotation();
                    // Closed goes to the repository as received, with no check in this action.
                    var result = await _Repository.GetQuotationQuotationItemByClosed(values.Closed);
                    // A null list and an empty list are treated alike, and both lead to the 202
                    // response.
                    if (result != null && result.Count > 0)
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // Unlike GetQuotationController, the 202 envelope carries the result
                        // itself, so Object may be null or an empty list.
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);

                    }

                }
                else
                {
                    // A failed token check is reported as code 401 in the body while the HTTP
                    // status stays 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {
                // Reports the inner exception's message when there is one, otherwise the outer
                // message; either way the code is 404.
                if (ex.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }


            }





        }
    }
}
