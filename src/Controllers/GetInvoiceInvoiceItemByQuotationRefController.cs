/*
 * Serves one POST endpoint that returns invoice and invoice-item data for a single quotation
 * reference. It validates the token inside a ViewModeInvoice body. It then asks a new
 * RepositoryInovice for rows matching QuotationRef and wraps the outcome in an ApplicationMessages
 * envelope. A non-empty list gives Code 200, and a null or empty list gives 202. A rejected token
 * gives 401 and a caught exception gives 404. Every reply is an Ok response, so callers must read
 * Code and IsOk.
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
    /// The [controller] token makes the route api/GetInvoiceInvoiceItemByQuotationRef.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByQuotationRefController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByQuotationRefController> _logger;

        public GetInvoiceInvoiceItemByQuotationRefController(ILogger<GetInvoiceInvoiceItemByQuotationRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceInvoiceItemByQuotationRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // Declared before try so the catch block can fill and return the same envelope.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The posted body itself carries the token that TokenValidation checks.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // QuotationRef is passed straight through, with no presence check at this
                    // level.
                    var model = await Repository.GetInvoiceInvoiceItemByQuotationRef(values.QuotationRef);
                    if (model != null)
                    {
                        // Only a non-null list with Count above zero reaches the success reply;
                        // everything else drops to 202.
                        if (model.Count > 0)
                        {
                            message.Object = model;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }
                    }

                    // The unfiltered repository result, possibly null, goes back in Object with
                    // IsOk false.
                    message.Object = model;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // Code 401 is set in the body while Ok still returns HTTP 200.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // The inner exception's message replaces the outer one when present; Code is 404
                // on both paths.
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
