/*
 * Serves one POST endpoint that returns the repository's full invoice list, with no filter. It
 * takes a ViewModeInvoice body, but only the token check reads it. When TokenValidation accepts
 * that body, a fresh RepositoryInovice supplies the data through GetInvoice. Every outcome is
 * answered through Ok wrapped in an ApplicationMessages envelope, including failures and caught
 * exceptions. The transport status is therefore always 200, and the real result is in Code, IsOk
 * and ErrorMessage.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Model.Nornevel;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Repository.Nornevel.SLS;
using Newtonsoft.Json;
using LorviVan.ResponeHandler;
using LorviVan.Repository;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route becomes api/GetInvoice, taken from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceController : ControllerBase
    {
        private readonly ILogger<GetInvoiceController> _logger;

        public GetInvoiceController(ILogger<GetInvoiceController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoice")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // The envelope is declared outside the try block so both the normal paths and the
            // catch block return it.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The posted model itself carries the token; a body that fails the check never
                // reaches the repository.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // GetInvoice takes no arguments, so none of the body's filter fields affect
                    // this result.
                    var model = await Repository.GetInvoice();
                    if (model != null)
                    {
                        // A result counts as found only when it is non-null and has Count above
                        // zero; otherwise control falls to the 202 reply.
                        if (model.Count > 0)
                        {
                            message.Object = model;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }
                    }

                    // The possibly null or empty result is still returned in Object next to Code
                    // 202.
                    message.Object = model;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // Token failure is reported as Code 401 in the body while the HTTP status stays
                // 200.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // When the caught exception wraps another, the inner message is reported in its
                // place; either way Code is 404.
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
