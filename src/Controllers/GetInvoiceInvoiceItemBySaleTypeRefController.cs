/*
 * Serves a POST endpoint that looks up invoice data by a sale type reference. The request body
 * first passes a token check, then a new invoice repository is queried with values.SaleTypeRef,
 * and the outcome is wrapped in an ApplicationMessages envelope. Every path, failures included,
 * answers with HTTP 200, and the real status travels in the envelope's Code, IsOk and
 * ErrorMessage, so callers must read the body and not the HTTP status.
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
    public class GetInvoiceInvoiceItemBySaleTypeRefController : ControllerBase
    {
        /// <summary>
        /// Logger supplied by dependency injection through the constructor below.
        /// </summary>
        private readonly ILogger<GetInvoiceInvoiceItemBySaleTypeRefController> _logger;
        public GetInvoiceInvoiceItemBySaleTypeRefController(ILogger<GetInvoiceInvoiceItemBySaleTypeRefController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The [controller] token becomes the class name without its Controller suffix, so this
        /// action answers POST api/GetInvoiceInvoiceItemBySaleTypeRef.
        /// </summary>
        [HttpPost(Name = "GetInvoiceInvoiceItemBySaleTypeRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The whole request model goes to the token check; on false no repository is
                // created and the reply carries Code "401" with the same text in ErrorMessage and
                // Object.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    // A fresh repository per request, so no query state is shared between calls.
                    var invoiceRepository = new RepositoryInovice();
                    var data = await invoiceRepository.GetInvoiceInvoiceItemBySaleTypeRef(values.SaleTypeRef);
                    // A null or empty result is not treated as an error: it gives IsOk false and
                    // Code "202", and Object still holds data (null or the empty list).
                    if (data != null && data.Count > 0)
                    {
                        _message.Object = data;
                        _message.IsOk = true;
                        _message.Code = "200";
                        _message.ErrorMessage = "Success";
                        return Ok(_message);
                    }
                    else
                    {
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
                // Exceptions from the token check or the query all end up here and are reported as
                // Code "404". A wrapped exception shows only its inner message; an inner message
                // "timeout" gives ErrorMessage "Application Error => timeout" with one space after
                // the arrow, while Object gets two.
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
