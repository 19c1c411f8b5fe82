/*
 * Serves a POST endpoint that fetches items matching values.ItemCode through a new item
 * repository. The GetItemByItemCode request model also carries the token that TokenValidation
 * checks first. The query runs only after that check passes. Each outcome is returned as HTTP 200
 * with an ApplicationMessages envelope, and clients tell success, empty, unauthorised and error
 * apart by its Code of "200", "202", "401" or "404".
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
    /// Route resolves to api/GetItemByItemCode, because the Controller suffix is stripped from the
    /// class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemByItemCodeController : ControllerBase
    {
        /// <summary>
        /// Logger handed in through the constructor by dependency injection.
        /// </summary>
        private readonly ILogger<GetItemByItemCodeController> _logger;
        public GetItemByItemCodeController(ILogger<GetItemByItemCodeController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemByItemCode")]
        public async Task<IActionResult> Post([FromBody] GetItemByItemCode values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The check receives the whole request object; its result alone decides whether
                // the repository is touched.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    // Item queries go through RepositoryItem, not the invoice repository the
                    // invoice endpoints use; one instance is made per request.
                    var itemRepository = new RepositoryItem();
                    var data = await itemRepository.GetItemByItemCode(values.ItemCode);
                    // Success needs at least one matching item; zero matches give IsOk false with
                    // Code "202", and the empty list is still placed in Object.
                    if (data.Count > 0)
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
                    // A failed token check is reported inside a 200 response; the failure text is
                    // copied into both ErrorMessage and Object.
                    _message.Code = "401";
                    _message.ErrorMessage = "Application Error : Token Validation Failed";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }
            }
            catch (Exception ex)
            {
                // The message of the inner exception is used when there is one, otherwise the
                // outer message. Code "404" is set in both branches.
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
