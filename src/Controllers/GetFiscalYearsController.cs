/*
 * Serves a POST that validates the token in a ViewModelsToken body, awaits
 * RepositoryFiscalYears.GetFiscalYear, and returns the list inside an ApplicationMessages
 * envelope. A non-null list with at least one item gives IsOk true and "200". A null or empty list
 * gives "202", token rejection gives "401", and any exception gives "404". Each branch returns
 * through Ok, so the HTTP status is always 200 and only Code and IsOk distinguish the cases.
 */
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.FMK;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using Microsoft.AspNetCore.Mvc;
using PuppeteerSharp;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route resolves to api/GetFiscalYears; [ApiController] answers a body that cannot be
    /// bound with a 400 before Post runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetFiscalYearsController : ControllerBase
    {
        private readonly ILogger<GetFiscalYearsController> _logger;

        public GetFiscalYearsController(ILogger<GetFiscalYearsController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetFiscalYears")]
        public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The body is used only for token validation; GetFiscalYear receives no arguments
                // from it.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryFiscalYears repositortyfiscalyear = new RepositoryFiscalYears();

                    // Awaiting inside the try means failures from the asynchronous call are caught
                    // below and returned as "404" envelopes.
                    var post_data = await repositortyfiscalyear.GetFiscalYear();
                    // && skips Count when post_data is null, so a null result lands in the "202"
                    // branch.
                    if (post_data != null && post_data.Count > 0)
                    {
                        message.Object = post_data;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // Object still receives the null or empty result, so "202" may carry null
                        // or [].
                        message.Object = post_data;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                }
                else
                {
                    // The "401" is a body code only; the HTTP status remains 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : " + "Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // When present, the inner exception's message is reported instead of the outer
                // one; both branches use "404".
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
