/*
 * Serves a POST endpoint that returns the item or items matching values.ItemRef, read through a
 * new item repository. A token check on the same request body comes first. The outcome is wrapped
 * in an ApplicationMessages envelope, and that envelope is always returned with HTTP 200. A null
 * result from the repository is handled the same way as an empty list.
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
    /// Exposed as POST api/GetItemByItemRef; the route token removes the Controller suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemByItemRefController : ControllerBase
    {
        /// <summary>
        /// Injected logger, stored once in the constructor.
        /// </summary>
        private readonly ILogger<GetItemByItemRefController> _logger;
        public GetItemByItemRefController(ILogger<GetItemByItemRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemByItemRef")]
        public async Task<IActionResult> Post([FromBody] GetItemByItemRef values)
        {
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
                // The GetItemByItemRef model provides both the token and the reference; a false
                // result stops before ItemRef is used.
                bool result = TokenValidation.TokenValidations(values);
                if (result == true)
                {
                    var itemRepository = new RepositoryItem();
                    // ItemRef is forwarded unchanged; matching rules belong to the repository.
                    var data = await itemRepository.GetItemByItemRef(values.ItemRef);
                    // The null test comes first, so a null result falls into the "202" branch
                    // instead of throwing on Count.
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
                        // Object carries whatever came back, either null or an empty list, so
                        // clients should handle both in a "202" reply.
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
                // Errors are turned into "404" replies. With an inner exception "x", ErrorMessage
                // reads "Application Error => x" and Object reads "Application Error =>  x".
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
