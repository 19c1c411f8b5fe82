/*
 * Serves a POST endpoint that, once the body passes the token check, fetches invoices and their
 * items for the body's CustomerCode and returns them in an ApplicationMessages envelope. Success,
 * empty result, failed token and exceptions are told apart only by the envelope's Code ("200",
 * "202", "401", "404") and IsOk, because every branch returns through Ok with HTTP 200.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.Repository;
using System;
using System.Threading.Tasks;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    public class GetInoviceInvoiceItemByCustomerCodeController : ControllerBase
    {
        private readonly ILogger<GetInoviceInvoiceItemByCustomerCodeController> _logger;

        public GetInoviceInvoiceItemByCustomerCodeController(ILogger<GetInoviceInvoiceItemByCustomerCodeController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInoviceInvoiceItemByCustomerCode")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // Created before the try so both the normal branches and the catch fill and return the
            // same envelope.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The whole body is handed to the check; CustomerCode is only read after it
                // passes.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryInovice db = new RepositoryInovice();

                    // CustomerCode is passed through without any check here, so a null or empty
                    // code reaches the repository unchanged.
                    var result = await db.GetInvoiceInvoiceItemByCustomerCode(values.CustomerCode);


                    // The null test short-circuits so Count is not read on null; for example, a
                    // customer with no rows gives Count 0 and code "202".
                    if ((result != null) && ((result.Count > 0)))
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                    


                }
                else
                {
                    // A failed check puts the same error text in ErrorMessage and Object and
                    // leaves IsOk false.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // Prefers the inner exception's message when there is one; Object gets the same
                // text, so callers can read it from either field.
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
