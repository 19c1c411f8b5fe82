/*
 * Serves one POST endpoint that returns invoices falling between two dates. It reads a
 * ViewModeInvoice body and checks that body with TokenValidation. Only if the check passes does it
 * build a RepositoryInovice and pass it the body's StartDate and EndDate. Every outcome is packed
 * into one ApplicationMessages envelope and sent through Ok, including token failure and
 * exceptions, so clients must read Code and IsOk rather than the HTTP status.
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
    /// The [controller] token resolves to the class name minus its Controller suffix, giving the
    /// route api/GetInvoiceByDate.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceByDateController : ControllerBase
    {
        private readonly ILogger<GetInvoiceByDateController> _logger;

        public GetInvoiceByDateController(ILogger<GetInvoiceByDateController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceByDate")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // The envelope is created before the try block so the catch block can fill and return
            // the same object.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The whole body is handed to the validator, so the token has to arrive inside the
                // posted JSON.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // StartDate and EndDate are forwarded exactly as they arrive; their order and
                    // presence are not checked here.
                    var model = await Repository.GetInvoiceByDate(values.StartDate, values.EndDate);
                    if (model != null)
                    {
                        // Success needs a non-null result holding at least one item; null or empty
                        // drops to the 202 reply below.
                        if (model.Count > 0)
                        {
                            message.Object = model;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }
                    }

                    // Object still carries the repository result, so a 202 reply can hold null or
                    // an empty list.
                    message.Object = model;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // The 401 lives only in the body; Ok still sends HTTP 200.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // A wrapped exception reports its inner message instead of the outer one; both
                // branches use Code 404.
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
