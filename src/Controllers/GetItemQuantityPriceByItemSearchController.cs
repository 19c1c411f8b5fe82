/*
 * Exposes a POST endpoint that looks up item quantity and price rows by a search value and returns
 * them as ViewModelsItem rows. Each call logs the endpoint name through the injected LogWriter,
 * creates a track id and checks the token with TokenValidations. Only after that does it run the
 * search on a new RepositoryItem. Every outcome is HTTP 200, whose body carries code 200 with
 * results, 800 for a failed token or 804 for an exception. When nothing matches, the body is an
 * ApplicationResponseHandler reply instead.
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
    public class GetItemQuantityPriceByItemSearchController : ControllerBase
    {
        LogWriter _log;
        private readonly ILogger<GetItemQuantityPriceByItemSearchController> _logger;
        public GetItemQuantityPriceByItemSearchController(ILogger<GetItemQuantityPriceByItemSearchController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }
        [HttpPost(Name = "GetItemQuantityPriceByItemSearch")]
        [ProducesResponseType((int)System.Net.HttpStatusCode.OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModels.Ixvira.GetItemQuantityPriceByItemSearch values)
        {
            _log._Logger_("GetItemQuantityPriceByItemSearch");
            // Used only in the "CantFindItem" reply; the other bodies carry no track id.
            var _trackId = System.Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();


            try
            {

                if (Repository.TokenValidation.TokenValidations(values))
                {

                    Repository.Nornevel.INV.RepositoryItem _model = new();
                    // Search is passed on as received. This action makes no null or empty check on
                    // it and, unlike the item-code lookup, does not pass the LogWriter on.
                    var s = await _model.GetItemQuantityPriceByItemSearch(values.Search);

                    List<ViewModels.Nornevel.ViewModelsItem> result = s;

                    // An empty result is reported as a not-found reply, not as a code 200 body
                    // with an empty list.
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
                        string response = "Application Error : CantFindItem";
                        var applicationResponse = new ApplicationResponseHandler().ResponseHandler(response, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemSearch", _trackId);
                        return Ok(applicationResponse);
                    }
                }
                // Reached only when TokenValidations returns false, with code 800 and IsOk false.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);

            }
            catch (Exception ex)
            {
                // Every exception gets code 804, and the inner message is preferred when there is
                // one; for example, a wrapper around an inner "X" reports "Application Error =>
                // X".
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
