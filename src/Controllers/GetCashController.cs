/*
 * Serves a POST that validates the token in a ViewModelsToken body, awaits RepositoryCash.GetCash,
 * and returns the resulting list inside an ApplicationMessages envelope. A non-null list with at
 * least one item yields IsOk true and code "200". A null or empty list yields "801", token
 * rejection yields "800", and an exception yields "804". Each branch goes through Ok, so the HTTP
 * status is 200 and the outcome is carried only by Code and IsOk.
 */
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.RPA;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using Microsoft.AspNetCore.Mvc;
using PuppeteerSharp;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route becomes api/GetCash, and [ApiController] answers unbindable bodies with a 400
    /// before the action runs.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetCashController : ControllerBase
    {
        private readonly ILogger<GetCashController> _logger;

        public GetCashController(ILogger<GetCashController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetCash")]
        public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // A new repository per request means nothing is cached across calls at this
                    // level.
                    RepositoryCash repository = new RepositoryCash();
                    var post_data = await repository.GetCash();
                    // Checking null before Count avoids a NullReferenceException, because && skips
                    // Count when post_data is null.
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
                        // Object still receives the empty or null result, so "801" may arrive with
                        // [] or null.
                        message.Object = post_data;
                        message.IsOk = false;
                        message.Code = "801";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                }
                else
                {
                    message.Code = "800";
                    // The Persian text goes to ErrorMessage and the English text to Object, so
                    // both languages reach the client.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when one exists; both branches use
                // code "804".
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);

                }
                else
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }

            }



        }

    }
}
