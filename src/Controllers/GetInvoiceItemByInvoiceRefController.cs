/*
 * Serves a POST endpoint that returns the items of one invoice, selected by values.InvoiceRef from
 * the request body. The token carried in the same body is checked first. Only when the check
 * passes is a new invoice repository queried. Success, empty results, token failure and exceptions
 * are all sent as HTTP 200 with an ApplicationMessages envelope whose Code field ("200", "202",
 * "401" or "404") tells them apart.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ViewModels.Ixvira;
using System;
using Microsoft.Extensions.Logging;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceItemByInvoiceRefController : ControllerBase
    {
        /// <summary>
        /// Injected by the framework through the constructor and kept for the controller's
        /// lifetime.
        /// </summary>
        private readonly ILogger<GetInvoiceItemByInvoiceRefController> _logger;
        public GetInvoiceItemByInvoiceRefController(ILogger<GetInvoiceItemByInvoiceRefController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Reached as POST api/GetInvoiceItemByInvoiceRef, because the route token drops the
        /// Controller suffix from the class name.
        /// </summary>
        [HttpPost(Name = "GetInvoiceItemByInvoiceRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The token check gets the whole ViewModeInvoice, not just a token field, and
                // decides whether any data is read.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var invoiceRepository = new RepositoryInovice();
                    // The reference is passed through exactly as it was bound from JSON; no
                    // trimming or validation happens here.
                    var data = await invoiceRepository.GetInvoiceItemByInvoiceRef(values.InvoiceRef);
                    // Any non-empty list counts as success; an empty list takes the "202" branch
                    // below.
                    if (data.Count > 0)
                    {
                        _message.Object = data;
                        _message.IsOk = true;
                        _message.Code = "200";
                        _message.ErrorMessage = "Success";
                        return Ok(_message);
                    }
                    else
                    {
                        // The empty result is still placed in Object, so the client receives an
                        // empty collection next to IsOk false.
                        _message.Object = data;
                        _message.IsOk = false;
                        _message.Code = "202";
                        _message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(_message);
                    }
                }
                else
                {
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when one exists, so a wrapped error
                // shows its cause rather than the wrapper. Both branches use Code "404" whatever
                // the actual failure.
                if (ex.InnerException != null)
                {
                    _message.Code = "404";
                    _message.IsOk = false;
                    _message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    _message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(_message);
                }
                else
                {
                    _message.Code = "404";
                    _message.IsOk = false;
                    _message.ErrorMessage = "Application Error =>  " + ex.Message;
                    _message.Object = "Application Error =>  " + ex.Message;
                    return Ok(_message);
                }
            }
        }
    }
}
