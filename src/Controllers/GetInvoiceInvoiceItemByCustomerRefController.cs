/*
 * Serves one POST endpoint that returns invoice and invoice-item data for a single customer
 * reference. It reads a ViewModeInvoice body and validates that body's token. If the token is
 * accepted, it hands CustomerRef to a new RepositoryInovice and wraps the list it gets back in an
 * ApplicationMessages envelope. A non-empty list gives Code 200, and a null or empty one gives
 * 202. A rejected token gives 401, and an exception gives 404. Every reply goes through Ok, so
 * HTTP status is 200 throughout.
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
    /// Routed as api/GetInvoiceInvoiceItemByCustomerRef from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByCustomerRefController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByCustomerRefController> _logger;

        public GetInvoiceInvoiceItemByCustomerRefController(ILogger<GetInvoiceInvoiceItemByCustomerRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceInvoiceItemByCustomerRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // One envelope serves every path, including the catch block, which is why it is
            // created before try.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The token is read from the posted body, so the check happens before any
                // repository object exists.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // CustomerRef goes to the repository unchecked; a missing value is passed
                    // along as it is.
                    var model = await Repository.GetInvoiceInvoiceItemByCustomerRef(values.CustomerRef);
                    if (model != null)
                    {
                        // Both a null list and an empty one fail this test and end in the 202
                        // reply.
                        if (model.Count > 0)
                        {
                            message.Object = model;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }
                    }

                    // Object holds whatever the repository returned, null included, so clients see
                    // the raw empty result.
                    message.Object = model;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // Code 401 is only a body field; the HTTP status from Ok is 200.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // The inner exception's message takes priority when present; both branches report
                // Code 404.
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
