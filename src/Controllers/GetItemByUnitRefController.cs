/*
 * Serves a POST endpoint that returns items linked to a unit reference taken from values.UnitRef.
 * The token is checked first. On success a new item repository runs the lookup. The response is
 * always HTTP 200 wrapping an ApplicationMessages envelope, whose Code field gives the real
 * outcome: "200" for rows found, "202" for none, "401" for a bad token and "404" for any
 * exception.
 */
using System.Threading.Tasks;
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
using System;
using Microsoft.Extensions.Logging;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    /// <summary>
    /// Route token yields api/GetItemByUnitRef from the class name minus its Controller suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemByUnitRefController : ControllerBase
    {
        /// <summary>
        /// Logger obtained from dependency injection via the constructor.
        /// </summary>
        private readonly ILogger<GetItemByUnitRefController> _logger;
        public GetItemByUnitRefController(ILogger<GetItemByUnitRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemByUnitRef")]
        public async Task<IActionResult> Post([FromBody] GetItemByUnitRef values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // Validation runs on the GetItemByUnitRef model itself, which also holds the unit
                // reference used below.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var itemRepository = new RepositoryItem();
                    // The call is awaited, so the database work does not block the request thread
                    // while the lookup runs.
                    var data = await itemRepository.GetItemByUnitRef(values.UnitRef);
                    // Both null and a zero count lead to the "202" branch; only a list with one or
                    // more items is a success.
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
                    // A rejected token produces Code "401" in the body while the HTTP status stays
                    // 200.
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // An exception thrown while validating or querying is caught here, and its inner
                // message is used when available. For example, an inner "deadlock" gives
                // "Application Error => deadlock" in ErrorMessage.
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
