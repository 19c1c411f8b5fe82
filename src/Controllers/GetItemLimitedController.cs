/*
 * Serves a POST endpoint that returns a bounded, optionally filtered slice of items, sorted by
 * last modification date. The request model is GetSaleType, used here under the local alias
 * GetItemLimited. Its token is checked first, and then its paging and filter fields go to a
 * synchronous item repository call. The result travels in an ApplicationMessages envelope that is
 * always returned with HTTP 200.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;
using GetItemLimited = LorviVan.ViewModels.Ixvira.GetSaleType;
using System;
using Microsoft.Extensions.Logging;
using LorviVan.Model.Nornevel;
using System.Linq;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemLimitedController : ControllerBase
    {
        private readonly ILogger<GetItemLimitedController> _logger;
        public GetItemLimitedController(ILogger<GetItemLimitedController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemLimited")]
        public IActionResult Post([FromBody] GetItemLimited values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // Only a valid token lets the limit, offset, date and reference reach the
                // repository.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var itemRepository = new RepositoryItem();
                    // Defaults are a limit of 2000000 and a skip of 0. An empty body becomes
                    // GetItemLimited(2000000, 0, null, null), assuming Date and ItemRef are
                    // nullable when absent. Date and ItemRef are passed through unchanged.
                    var data = itemRepository.GetItemLimited(values.Limited ?? 2000000, values.Skip ??0, values.Date, values.ItemRef);
                    if (data != null && data.Count > 0)
                    {
                        // OrderBy is deferred, so the sort runs when the envelope is serialised,
                        // and items go out in ascending LastModificationDate order.
                        _message.Object = data.OrderBy(c=>c.LastModificationDate);
                        _message.IsOk = true;
                        _message.Code = "200";
                        _message.ErrorMessage = "Success";
                        return Ok(_message);
                    }
                    else
                    {
                        // An empty or null result goes back unsorted with Code "202".
                        _message.Object = data;
                        _message.IsOk = false;
                        _message.Code = "202";
                        _message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(_message);
                    }
                }
                else
                {
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one raised by the synchronous query, becomes a "404"
                // reply built from the inner or outer message.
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
