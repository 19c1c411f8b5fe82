/*
 * Serves a POST endpoint that returns a page of invoices sized by values.Limited and offset by
 * values.Skip. A missing value in either field is replaced by a default before the repository
 * call. The request first passes a token check, and the result is wrapped in an
 * ApplicationMessages envelope. That envelope is always sent with HTTP 200 and carries the outcome
 * in its Code field.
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
    /// <summary>
    /// The class has no Controller suffix, so the [controller] token uses the full name and the
    /// route is api/GetInvoiceLimited.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceLimited : ControllerBase
    {
        /// <summary>
        /// Logger handed in by dependency injection through the constructor.
        /// </summary>
        private readonly ILogger<GetInvoiceLimited> _logger;
        public GetInvoiceLimited(ILogger<GetInvoiceLimited> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceLimited")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The same request model carries both the token and the paging values, so a failed
                // check stops before any paging is read.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var invoiceRepository = new RepositoryInovice();
                    // Both nullable fields fall back to 1. A body with Limited 50 and no Skip
                    // becomes GetInvoiceLimited(50, 1), and an empty body becomes
                    // GetInvoiceLimited(1, 1). How these two numbers become a page is decided
                    // inside the repository.
                    var data = await invoiceRepository.GetInvoiceLimited(values.Limited ?? 1, values.Skip ?? 1);
                    // A non-empty page is reported as Code "200"; an empty page (for example,
                    // skipping past the end) gives "202".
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
                // Exceptions are flattened into text for the client. The inner message wins when
                // present, and the code is "404" in both branches.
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
