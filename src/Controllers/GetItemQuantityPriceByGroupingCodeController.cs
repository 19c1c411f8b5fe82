/*
 * Exposes a POST endpoint that checks the token carried in the request body, asynchronously loads
 * item quantity and price rows for a grouping code through RepositoryItem, and wraps the outcome
 * in an ApplicationMessages envelope. Every path returns HTTP 200 through Ok, so callers must read
 * Code and IsOk: 800 for a rejected token, 200 with data, 202 for a null or empty result, and 404
 * for any exception.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Threading.Tasks;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceByGroupingCodeController : ControllerBase
    {
        private readonly ILogger<GetItemQuantityPrice> _logger;
        public GetItemQuantityPriceByGroupingCodeController(ILogger<GetItemQuantityPrice> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemQuantityPriceByGroupingCode")]
        public async Task<IActionResult> Post([FromBody]  GetItemQuantityPriceByGroupingCode values)
        {
            var message = new ApplicationMessages();

            try
            {
                // The token check runs before a RepositoryItem is created, so a rejected request
                // never reaches data access; the whole request model is passed in, not a single
                // token field.
                if (!Repository.TokenValidation.TokenValidations(values))
                {
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }
                RepositoryItem _oRepositoryItem = new RepositoryItem();
                var response = await _oRepositoryItem.GetItemQuantityPriceByGroupingCode(values.GroupingCode);
                // A null result and a zero-count list are handled alike and fall through to the
                // 202 branch, which still places the response, possibly null, in Object.
                if (response != null && response.Count > 0)
                {
                    message.Object = response;
                    message.IsOk = true;
                    message.Code = "200";
                    message.ErrorMessage = "Success";

                    return Ok(message);
                }

                message.Object = response;
                message.IsOk = false;
                message.Code = "202";
                message.ErrorMessage = "Request Result Null Or Empty";
                return Ok(message);
            }
            catch (Exception ex)
            {
                // When the exception wraps another, only the inner message is reported; otherwise
                // the outer message is used, and both branches return the same 404 envelope.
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
