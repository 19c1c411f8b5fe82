/*
 * Exposes a POST endpoint that takes a single quotation item, checks the request token, and wraps
 * the item in a one-element list so the list-based repository call can process it. The repository
 * returns a string. A result containing the text "Error" is reported as code "202" with IsOk
 * false; any other result is reported as code "200" with IsOk true. A failed token check gives
 * code "401" and an exception gives code "404". Every branch returns HTTP 200, so clients must
 * read Code and IsOk rather than the HTTP status.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Text.Json;
using System.Threading.Tasks;

// For more information on enabling Web API for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route resolves to api/GenerateQuotationItemByQuotationRef from the controller name, and
    /// the POST below is its only action.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateQuotationItemByQuotationRefController : ControllerBase
    {
        private readonly ILogger<GenerateQuotationItemByQuotationRefController> _logger;

        public GenerateQuotationItemByQuotationRefController(ILogger<GenerateQuotationItemByQuotationRefController> logger)
        {
            _logger = logger;
        }
        // POST api/<controller>
        [HttpPost(Name = "GenerateQuotationItemByQuotationRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelMainQuotationItem values)
        {
            // Created before the try block so the catch block can fill and return the same
            // envelope.
            Extensions.ApplicationMessages message = new Extensions.ApplicationMessages();
            try
            {
                // The whole posted view model goes to the token check, and a false result stops
                // the request before any repository work.
                bool tokenValidation = Repository.TokenValidation.TokenValidations(values);
                if (tokenValidation)
                {
                    Repository.Nornevel.SLS.RepositoryQuotation repositoryQuotation = new Repository.Nornevel.SLS.RepositoryQuotation();
                    // Wrapping lets this endpoint reuse the list method: one posted item becomes a
                    // ViewModelQuotationItemList whose ViewModelMainQuotationItem holds exactly
                    // that item.
                    var largestRequestResult = await repositoryQuotation.GenerateQuotationItemListByQuotationRef(new ViewModelQuotationItemList { ViewModelMainQuotationItem = new List<ViewModelMainQuotationItem> { values } });
                    // Success is decided by substring, so "Error" anywhere in the result counts as
                    // failure. A null result would throw here and be handled by the catch.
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
                        // The raw repository text is still returned in Object, but ErrorMessage is
                        // a fixed text whatever the result says.
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }

                }
                else
                {
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }
            }

            catch (Exception ex)
            {
                // Only one level is unwrapped: the inner exception's message replaces the outer
                // one, and deeper nesting is not followed.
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
