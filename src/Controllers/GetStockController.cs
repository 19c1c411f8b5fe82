/*
 * Exposes a POST endpoint that returns stock (warehouse) data through RepositoryStock.GetStock.
 * The body carries only the token fields, bound as ViewModelsToken and checked by TokenValidation
 * before the repository is called. Each outcome is returned with HTTP 200 in an
 * ApplicationMessages envelope. Its Code is "200" for a non-empty list, "801" for null or empty,
 * "800" for a failed token check and "804" for any exception.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    /// <summary>
    /// Served at api/GetStock.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController] 
   public class GetStockController : ControllerBase
    {
        /// <summary>
        /// Stored from the constructor; provided by dependency injection.
        /// </summary>
        private readonly ILogger<GetStockController> _logger;

        public GetStockController(ILogger<GetStockController> logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// دریافت اطلاعات انبار ها
        /// <br />
        /// PostMan  JSon Example
        /// <br />
        /// فقط توکن آدرس
        /// <br />  "Token": "YOUR_TOKEN"
        /// </summary>
        /// <param name="values"> app token request</param>
        /// <returns></returns>
        [HttpPost(Name = "GetStock")]
        public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
        {
            // The same envelope instance is used by the success, empty, token-failure and
            // exception paths.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The repository is reached only after this check passes.
                bool TokenValid = TokenValidation.TokenValidations(values);
                if (TokenValid)
                {
                    // A new repository per request, created directly rather than injected.
                    var Stockdata = new RepositoryStock();
                    var result = await Stockdata.GetStock();
                    // Null is tested before Count, so a null result safely lands in the "801"
                    // branch.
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
                        // The null or empty result is still placed in Object for the client.
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "801";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                }
                else
                {
                    // Code "800" with a Persian ErrorMessage and an English Object, the same shape
                    // GetSaleType uses.
                    message.Code = "800";
                    message.ErrorMessage = "" + "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // Chooses the inner exception's message when one exists; otherwise the outer
                // message is used.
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
