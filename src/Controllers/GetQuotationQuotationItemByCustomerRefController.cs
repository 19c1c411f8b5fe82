/*
 * Serves a POST endpoint that checks the request token and then returns quotation items for the
 * CustomerRef in the ViewModeInvoice body, read through RepositoryQuotation. It follows the same
 * envelope scheme as the Closed and FiscalYearRef controllers: HTTP 200 on every path, with Code
 * 200 for data, 202 for a null or empty list, 401 for a rejected token and 404 for any exception.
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

    public class GetQuotationQuotationItemByCustomerRefController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByCustomerRefController> _logger;

        public GetQuotationQuotationItemByCustomerRefController(ILogger<GetQuotationQuotationItemByCustomerRefController> logger)
        {
            _logger = logger;
        }




        [HttpPost(Name = "GetQuotationQuotationItemByCustomerRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
             

            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryQuotation _Repository = new RepositoryQuotation();
                    // CustomerRef is forwarded as received; this action does not check whether it
                    // was supplied.
                    var result = await _Repository.GetQuotationQuotationItemByCustomerRef(values.CustomerRef);
                    // Null and empty lists take the same 202 path.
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
                        // The 202 envelope carries the raw result, so Object is null or an empty
                        // list there.
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);

                    }

                }
                else
                {
                    // A token failure shows only through Code 401 and IsOk false; the HTTP status
                    // is still 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {
                // The inner exception's message, when present, replaces the outer one in both
                // ErrorMessage and Object.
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
