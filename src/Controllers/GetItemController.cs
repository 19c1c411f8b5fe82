/*
 * Serves a token-checked POST that returns the full item list from RepositoryItem, wrapped in an
 * ApplicationMessages envelope. Token validation runs first, and the repository is queried only
 * when the token passes. Every path, including exceptions, answers with HTTP 200. The outcome
 * travels in the envelope's Code, IsOk and ErrorMessage fields, so callers must read those rather
 * than the HTTP status.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    /// <summary>
    ///  متدهایی کنترل کننده تعریف کالا در سپیدار
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemController : ControllerBase
    {
        private readonly ILogger<GetItemController> _logger;

        public GetItemController(ILogger<GetItemController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItem")]
        public async Task<IActionResult> Post([FromBody]ViewModelsToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // A failed check skips the repository entirely and falls through to the "401"
                // envelope below.
                if (TokenValidation.TokenValidations(values))
                {
                    var _RepositoryItem = new RepositoryItem();
                    var resualt = await _RepositoryItem.GetItem();
                    if (resualt.Count > 0)
                    {
                        message.Object = resualt;
                        message.IsOk = true;
                        message.Code = "200";  //OK
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // An empty list is still returned in Object, with IsOk false and Code "202" to
                    // tell the caller that nothing was found.
                    message.Object = resualt;
                    message.IsOk = false;
                    message.Code = "202";  //پذیرفته
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }
                message.Code = "401"; //غیرمجاز
                message.ErrorMessage = $"Application Error : Token Validation Failed";
                message.Object = $"Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);

            }
            catch (Exception e)
            {
                // Any exception from validation or the query becomes Code "404". The inner
                // exception's message is reported when one exists, otherwise the outer exception's
                // message.
                if (e.InnerException != null)
                {
                    message.Code = "404"; //یافت نشد
                    message.IsOk = false;
                    message.ErrorMessage = $"Application Error => {e.InnerException.Message}";
                    message.Object = $"Application Error =>  {e.InnerException.Message}";
                    return Ok(message);
                }
                message.Code = "404"; //یافت نشد
                message.IsOk = false;
                message.ErrorMessage = $"Application Error =>  {e.Message}";
                message.Object = $"Application Error =>  {e.Message}";
                return Ok(message);
            }
        }
    }
}
