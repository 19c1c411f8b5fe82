/*
 * Exposes a POST endpoint that looks up item quantity and price rows by item code and returns HTTP
 * 200 in every case, so success or failure is read from the body's Code and IsOk. Each request is
 * logged by name through the injected LogWriter, given a fresh track id and checked with
 * TokenValidations. Only then is it passed to a new RepositoryItem, along with the same LogWriter.
 * Results, token failures and exceptions map to codes 200, 800 and 804. An empty result and two
 * recognised exception messages instead get an ApplicationResponseHandler reply.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LorviVan.ResponeHandler;
using LorviVan.Model.Nornevel;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceByItemCodeController : ControllerBase
    {
        /// <summary>
        /// Injected LogWriter; it logs the endpoint name here and is also passed to the repository
        /// lookup.
        /// </summary>
        LogWriter _log;
        private readonly ILogger<GetItemQuantityPriceByItemCodeController> _logger;
        public GetItemQuantityPriceByItemCodeController(ILogger<GetItemQuantityPriceByItemCodeController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }
        [HttpPost(Name = "GetItemQuantityPriceByItemCode")]
        [ProducesResponseType((int)System.Net.HttpStatusCode.OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModels.Ixvira.GetItemQuantityPriceByItemCode values)
        {
            _log._Logger_("GetItemQuantityPriceByItemCode");
            // A new GUID for each request, sent only with the ApplicationResponseHandler replies,
            // so the code 800 and 804 bodies carry no track id.
            var _trackId = System.Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            try
            {
                // Runs before any repository work; when it returns false, control skips the whole
                // block and reaches the code 800 body.
                if (Repository.TokenValidation.TokenValidations(values))
                {

                    Repository.Nornevel.INV.RepositoryItem _model = new();
                    // The lookup is given the same LogWriter instance that this action uses.
                    var s = await _model.GetItemQuantityPriceByItemCode(values.ItemCode, _log);

                    List<ViewModels.Nornevel.ViewModelsItem> result = s;

                    // A non-empty list is returned whole as Object with code 200, and an empty
                    // list is answered as not found. A null list would make Any throw
                    // ArgumentNullException, which the catch turns into code 804.
                    if (result.Any())
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        string response = "Application Error : Noting Found";
                        // The handler receives the message text, the request serialized back to
                        // JSON, the endpoint name and the track id, and its result is the body
                        // instead of ApplicationMessages.
                        var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemCode", _trackId);
                        return Ok(applicationResponse);
                    }
                }
                // Reached only when TokenValidations fails: HTTP 200 is still returned, with code
                // 800, IsOk false, the failure text in Object and a fixed non-English message in
                // ErrorMessage.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);

            }
            catch (Exception ex)
            {
                // Both message-text checks run before the InnerException check, so an exception
                // whose Message contains either text gets the fixed handler reply even when it
                // wraps another exception.
                if (ex.Message.Contains("Please Enter Item Code"))
                {
                    string response = "Application Error : Please Enter Item Code";
                    var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemCode", _trackId);
                    return Ok(applicationResponse);
                }
                else if (ex.Message.Contains("Max Length Code :"))
                {
                    // Only the fixed prefix is sent on, so any text that followed it in ex.Message
                    // does not reach the reply.
                    string response = "Application Error : Max Length Code :";
                    var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemCode", _trackId);
                    return Ok(applicationResponse);
                }
                else if (ex.InnerException != null)
                {
                    // An inner exception's message is preferred over the outer one; for example, a
                    // wrapper whose InnerException message is X gives "Application Error => X".
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message.ToString();
                    message.Object = "Application Error =>  " + ex.InnerException.Message.ToString();
                    return Ok(message);
                }
                else
                {
                    // Every other exception ends here with code 804 and its own message in both
                    // ErrorMessage and Object.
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
