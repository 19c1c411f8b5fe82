/*
 * Exposes a POST endpoint that returns item rows matched by an item reference and answers every
 * case with HTTP 200, putting the outcome in the body. The request is first checked for a missing
 * ItemRef, then passed through TokenValidations, and only then looked up through a new
 * RepositoryItem. Unlike the item-code lookup, this controller neither takes nor passes on a
 * LogWriter. Results come back as Item entities, and a missing reference, an empty result, a
 * failed token and an exception each get their own reply.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using System;
using System.Collections.Generic;

using System.Linq;
using System.Threading.Tasks;
using LorviVan.ResponeHandler;
using LorviVan.Model.Nornevel;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceByItemRefController : ControllerBase
    {
        private readonly ILogger<GetItemQuantityPriceByItemRefController> _logger;
        public GetItemQuantityPriceByItemRefController(ILogger<GetItemQuantityPriceByItemRefController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GetItemQuantityPriceByItemRef")]
        [ProducesResponseType((int)System.Net.HttpStatusCode.OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModels.Ixvira.GetItemQuantityPriceByItemRef values)
        {
            // Created fresh for each request and sent only with the handler replies for a missing
            // ItemRef or an empty result.
            var _trackId = System.Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            try
            {
                // Checked before token validation, so a request without ItemRef gets this reply
                // whatever its token; only null is caught, and any other value goes on to the
                // lookup.
                if (values.ItemRef == null)
                {
                    string response = "Application Error : ItemRef Required";
                    var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemRef", _trackId);
                    return Ok(applicationResponse);
                }


                if (Repository.TokenValidation.TokenValidations(values))
                {

                    Repository.Nornevel.INV.RepositoryItem _model = new();
                    var s = await _model.GetItemQuantityPriceByItemRef(values.ItemRef);

                    // Holds Item entities rather than ViewModelsItem rows, so Object on success
                    // carries that type's shape.
                    List<Item> result = s;

                    // An empty list becomes an "Item Not Found" handler reply rather than a code
                    // 200 body; a null list would make Any throw and end in the catch as code 804.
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
                        string response = "Application Error : Item Not Found";
                        var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemRef", _trackId);
                        return Ok(applicationResponse);
                    }
                }
                // Reached only when TokenValidations returns false; the body still goes out with
                // HTTP 200.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);

            }
            catch (Exception ex)
            {
                // This catch has no message-text checks, so every exception gets code 804, using
                // the inner exception's message when there is one and the outer message otherwise.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message.ToString();
                    message.Object = "Application Error =>  " + ex.InnerException.Message.ToString();
                    return Ok(message);
                }
                else
                {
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
