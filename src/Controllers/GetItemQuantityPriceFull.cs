/*
 * Exposes a POST endpoint that, once the body's token passes TokenValidation, awaits
 * RepositoryItem.GetItemQuantityPriceFull for an optional item. It passes a limit and skip taken
 * from the body and returns the rows in an ApplicationMessages envelope. Responses are always HTTP
 * 200, and Code carries 200 when rows come back, 202 when none do, 401 for a rejected token and
 * 404 for any exception.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceFull : ControllerBase
    {
        private readonly ILogger<GetItemQuantityPriceFull> _logger;

        public GetItemQuantityPriceFull(ILogger<GetItemQuantityPriceFull> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemQuantityPriceFull")]
        public async Task<IActionResult> Post([FromBody] ViewModelItemToken values)
        {
            Extensions.ApplicationMessages message = new();
            try
            {
                // Validation runs before any repository object exists, so a rejected token never
                // reaches the data layer.
                var Validation = TokenValidation.TokenValidations(values);
                if (Validation)
                {
                    RepositoryItem RI = new();
                    // Missing paging values fall back to a limit of 1000000000 and a skip of 0, so
                    // a body carrying only Skip 50 sends 1000000000 and 50. Unlike the plain
                    // quantity-price call, this lookup is awaited.
                    var result = await RI.GetItemQuantityPriceFull((object?)values.ItemRef ?? null, values.Limited ?? 1000000000, values.Skip ?? 0);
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
                        // An empty collection and a null result are treated alike, and Object
                        // returns whichever one came back.
                        message.Object = result;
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
                // The inner exception's message is preferred over the outer one, and Object
                // mirrors ErrorMessage so a client reading either field sees the cause.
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
