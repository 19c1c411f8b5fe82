/*
 * Serves a POST endpoint that validates the token in a ViewModeInvoice body and returns quotation
 * items for its FiscalYearRef from RepositoryQuotation. Each outcome is wrapped in
 * ApplicationMessages and sent with HTTP 200: Code 200 with the list, 202 when the list is null or
 * empty, 401 when the token is rejected, and 404 when any exception is thrown.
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

    public class GetQuotationQuotationItemByFiscalYearRefController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByFiscalYearRefController> _logger;

        public GetQuotationQuotationItemByFiscalYearRefController(ILogger<GetQuotationQuotationItemByFiscalYearRefController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// FiscalYearRef is the only field this action reads directly from the ViewModeInvoice
        /// body; the whole body goes to TokenValidations.
        /// </summary>
        [HttpPost(Name = "GetQuotationQuotationItemByFiscalYearRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
             

            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // The repository is created with new on each request, not taken from
                    // dependency injection.
                    RepositoryQuotation _Repository = new RepositoryQuotation();
                    var result = await _Repository.GetQuotationQuotationItemByFiscalYearRef(values.FiscalYearRef);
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
                        // The null or empty result itself is returned as Object on the 202 path.
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);

                    }

                }
                else
                {
                    // Rejected tokens skip the repository call entirely.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {
                // An inner exception's message is used when present, otherwise the outer one; the
                // code is 404 either way.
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
