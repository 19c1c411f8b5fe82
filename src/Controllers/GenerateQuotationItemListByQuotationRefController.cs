/*
 * Exposes a POST endpoint that sends a whole posted list of quotation items to the repository
 * after a token check and wraps the repository's string result in an ApplicationMessages envelope.
 * A result without the text "Error" gives "200", and a result containing it gives "202". A failed
 * token check gives "401" and any exception gives "404". Every branch returns HTTP 200, so the
 * outcome is carried only in Code and IsOk.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Text.Json;
using System.Threading.Tasks;

// For more information on enabling Web API for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateQuotationItemListByQuotationRefController : ControllerBase
    {
        private readonly ILogger<GenerateQuotationItemListByQuotationRefController> _logger;

        public GenerateQuotationItemListByQuotationRefController(ILogger<GenerateQuotationItemListByQuotationRefController> logger)
        {
            _logger = logger;
        }
        // POST api/<controller>
        [HttpPost(Name = "GenerateQuotationItemListByQuotationRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelQuotationItemList values)
        {
            // Declared outside the try block so both the normal branches and the catch block
            // return the same envelope.
            Extensions.ApplicationMessages message = new Extensions.ApplicationMessages();
            try
            {
                // The token check receives the list view model as a whole, not the individual
                // items.
                bool tokenValidation = Repository.TokenValidation.TokenValidations(values);
                if (tokenValidation)
                {
                    Repository.Nornevel.SLS.RepositoryQuotation repositoryQuotation = new Repository.Nornevel.SLS.RepositoryQuotation();
                    // The posted list reaches the repository unchanged. Its element count is not
                    // checked here, so an empty list is left for the repository to handle.
                    var largestRequestResult =await repositoryQuotation.GenerateQuotationItemListByQuotationRef(values);
                    // A result containing "Error" anywhere is treated as a failure, and the text
                    // is still returned in Object. A null result would throw and be reported by
                    // the catch.
                    if (!largestRequestResult.Contains("Error"))
                    {
                        message.Object = largestRequestResult;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        message.Object = largestRequestResult;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }

                }
                else
                {
                    // A token failure is reported in the body with code "401", but the HTTP status
                    // is still 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }
            }

            catch (Exception ex)
            {
                // When an inner exception exists, its message is reported instead of the outer
                // exception's message. Either way the code is "404".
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
