/*
 * Serves a POST endpoint that returns price data for one item. It reuses the GetItemByItemRef
 * request model and passes its ItemRef to the repository's GetItemPriceByItemId. A token check
 * gates the lookup. Every outcome, including exceptions, is returned as HTTP 200 with an
 * ApplicationMessages envelope, whose Code of "200", "202", "401" or "404" describes what actually
 * happened.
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
    /// Route is api/GetItemPriceByItemId, derived from the class name without the Controller
    /// suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemPriceByItemIdController : ControllerBase

    {
        /// <summary>
        /// Logger received from dependency injection and kept in a readonly field.
        /// </summary>
        private readonly ILogger<GetItemPriceByItemIdController> _logger;
        public GetItemPriceByItemIdController(ILogger<GetItemPriceByItemIdController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// The route name says ItemId, but the value sent is the ItemRef field of the shared
        /// request model, so clients fill ItemRef.
        /// </summary>
        [HttpPost(Name = "GetItemPriceByItemId")]
        public async Task<IActionResult> Post([FromBody] GetItemByItemRef values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // Validation looks at the whole request model; only a true result lets the price
                // lookup run.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var itemRepository = new RepositoryItem();
                    // The reference reaches the price query as bound from JSON, with no conversion
                    // or range check here.
                    var data = await itemRepository.GetItemPriceByItemId(values.ItemRef);
                    // A null result is tested before Count, so it lands in the "202" branch
                    // together with an empty list.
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
                    // A token failure returns Code "401" and repeats the message in Object, so
                    // Object holds a string in this case rather than a list.
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // Exceptions become Code "404", and the inner exception's message is preferred so
                // the underlying cause reaches the client.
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
