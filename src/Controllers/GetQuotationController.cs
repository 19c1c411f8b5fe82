/*
 * Serves a POST endpoint that checks the token in the request body, then loads every quotation
 * through RepositoryQuotation.GetQuotation and returns them inside an ApplicationMessages
 * envelope. Every outcome goes back with HTTP 200, whether it is a success, an empty result, a
 * rejected token or an exception, so clients must read Code and IsOk to learn what happened.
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

    public class GetQuotationController : ControllerBase
    {
        private readonly ILogger<GetQuotationController> _logger;
        public GetQuotationController(ILogger<GetQuotationController> logger)
        {
            _logger = logger;
        }


        [HttpPost(Name = "GetQuotation")]
        public async Task<IActionResult> Post([FromBody] ViewModelPartyToken values)
        {
             

            // One envelope is filled on whichever path runs; the Code values 200, 202, 401 and 404
            // are strings in the body, not HTTP statuses.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryQuotation _Repository = new RepositoryQuotation();
                    // GetQuotation takes no filter, so the token is the only part of the body that
                    // matters to this action.
                    var result = await _Repository.GetQuotation();
                    // Materialises the result once so it can be counted; a null result stays null
                    // through ?. and falls to the 202 branch without an exception.
                    var resultcount = result?.ToList();
                    if (resultcount != null && resultcount.Count > 0)
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // On the 202 path Object is set to an empty string rather than to the null
                        // or empty result.
                        message.Object = "";
                        message.IsOk = false;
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
                // When the exception wraps another, the inner message is reported instead of the
                // outer one; both branches use code 404.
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
