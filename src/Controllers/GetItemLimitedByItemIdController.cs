/*
 * Serves a token-checked POST that passes the request's Limited and Skip values to
 * RepositoryItem.GetItemLimitedByItemId and returns the matching items. The body type is
 * GetSaleType under the alias GetItemLimitedByItemId, and that one object supplies both the token
 * for validation and the two paging values. Results are sorted by LastModificationDate before they
 * go into the ApplicationMessages envelope. Every outcome returns HTTP 200, and the real status
 * lives in the envelope's Code field.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;
using GetItemLimitedByItemId = LorviVan.ViewModels.Ixvira.GetSaleType;

namespace LorviVan.Controllers
{
    /// <summary>
    ///  متدهایی کنترل کننده تعریف کالا در سپیدار
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemLimitedByItemIdController : ControllerBase
    {
        private readonly ILogger<GetItemLimitedByItemIdController> _logger;

        public GetItemLimitedByItemIdController(ILogger<GetItemLimitedByItemIdController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemLimitedByItemId")]
        public IActionResult Post([FromBody] GetItemLimitedByItemId values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    var _RepositoryItem = new RepositoryItem();
                    // Missing values default to 2000 for Limited and 0 for Skip. For example, a
                    // body with Limited absent and Skip 500 calls GetItemLimitedByItemId(2000,
                    // 500).
                    var resualt =  _RepositoryItem.GetItemLimitedByItemId(values.Limited.GetValueOrDefault(2000),values.Skip.GetValueOrDefault());
                    // The null check sends a null result, as well as an empty one, to the "202"
                    // branch, where Object is set to that null or empty value.
                    if (resualt!=null && resualt.Count > 0)
                    {
                        // The sort is applied here in the controller, so the response is ordered
                        // by ascending LastModificationDate whatever order the repository
                        // returned.
                        message.Object = resualt.OrderBy(c=>c.LastModificationDate);
                        message.IsOk = true;
                        message.Code = "200";  //OK
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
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
                // Exceptions map to Code "404", reporting the inner exception's message when one
                // exists and the outer message otherwise.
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
