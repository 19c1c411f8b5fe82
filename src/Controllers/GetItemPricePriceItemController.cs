/*
 * Serves a POST endpoint that returns the full item price list with no filter. The body is a
 * ViewModelsToken whose only use here is the token check. Once that check passes, a new item
 * repository's GetItemPricePriceItem is awaited without arguments. The outcome is wrapped in an
 * ApplicationMessages envelope and always sent with HTTP 200, with the real status carried in its
 * Code field.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The [controller] token maps this class to api/GetItemPricePriceItem.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemPricePriceItemController : ControllerBase

    {
        /// <summary>
        /// Logger provided by dependency injection through the constructor.
        /// </summary>
        private readonly ILogger<GetItemPricePriceItemController> _logger;
        public GetItemPricePriceItemController(ILogger<GetItemPricePriceItemController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// Reached by POST even though it only reads data, because the token travels in the JSON
        /// body.
        /// </summary>
        [HttpPost(Name = "GetItemPricePriceItem")]
        public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The request carries nothing but the token, so this check is the only input that
                // changes the result.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var itemRepository = new RepositoryItem();
                    // No filter or paging is applied, so the size of the reply depends entirely on
                    // what the repository returns.
                    var data = await itemRepository.GetItemPricePriceItem();
                    // Null and empty results are both reported as "202"; one or more rows give
                    // "200".
                    if (data != null && data.Count > 0)
                    {
                        _message.Object = data;
                        _message.IsOk = true;
                        _message.Code = "200";
                        _message.ErrorMessage = "Success";
                        return Ok(_message);
                    }
                    else
                    {
                        _message.Object = data;
                        _message.IsOk = false;
                        _message.Code = "202";
                        _message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(_message);
                    }
                }
                else
                {
                    // A failed check leaves the repository untouched and puts the failure text
                    // into both ErrorMessage and Object.
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and reported as Code "404". The inner message replaces the
                // outer one when present, and the two fields differ by one space after the arrow.
                if (ex.InnerException != null)
                {
                    _message.Code = "404";
                    _message.IsOk = false;
                    _message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    _message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(_message);
                }
                else
                {
                    _message.Code = "404";
                    _message.IsOk = false;
                    _message.ErrorMessage = "Application Error =>  " + ex.Message;
                    _message.Object = "Application Error =>  " + ex.Message;
                    return Ok(_message);
                }
            }
        }
    }
}
