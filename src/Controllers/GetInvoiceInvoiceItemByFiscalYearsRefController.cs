/*
 * Serves one POST endpoint that returns invoice and invoice-item data for one fiscal-year
 * reference. It takes a ViewModeInvoice body and checks its token through TokenValidation. Once
 * the token passes, it passes FiscalYearRef to a new RepositoryInovice and wraps the result in an
 * ApplicationMessages envelope. Replies use Code 200 for a non-empty list and 202 for null or
 * empty. They use 401 for a rejected token and 404 for any exception. All replies are sent through
 * Ok as HTTP 200.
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
    /// The route resolves to api/GetInvoiceInvoiceItemByFiscalYearsRef.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByFiscalYearsRefController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByFiscalYearsRefController> _logger;

        public GetInvoiceInvoiceItemByFiscalYearsRefController(ILogger<GetInvoiceInvoiceItemByFiscalYearsRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceInvoiceItemByFiscalYearsRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            // The envelope is created ahead of try so the catch block can reuse and return it.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // Validation works on the entire posted model, so the token field must be part of
                // the JSON body.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // FiscalYearRef is sent to the repository as received, with no presence or
                    // range check here.
                    var model = await Repository.GetInvoiceInvoiceItemByFiscalYearsRef(values.FiscalYearRef);
                    if (model != null)
                    {
                        // The nested checks treat null and zero items alike, since both skip the
                        // success return.
                        if (model.Count > 0)
                        {
                            message.Object = model;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }
                    }

                    // A 202 reply still exposes the repository result in Object, which may be null
                    // or an empty list.
                    message.Object = model;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // The token failure text is placed in both ErrorMessage and Object, with Code 401
                // but HTTP 200.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // A wrapped failure is reported by its inner message, otherwise by the outer one;
                // Code is 404 in both cases.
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
