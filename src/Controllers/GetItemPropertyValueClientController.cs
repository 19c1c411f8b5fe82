/*
 * Serves a POST endpoint that validates the token in the request body and, if it passes, hands the
 * entire body to RepositoryItemProperty.GetItemPropertyValueClient, returning the rows in an
 * ApplicationMessages envelope. The flow mirrors the other item-property endpoint: success gives
 * Code "200", an empty result goes through ApplicationResponseHandler, a failed token gives "800",
 * and any exception gives "804". All outcomes are sent as HTTP 200 via Ok, so the status lives
 * only in the envelope.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Threading.Tasks;
using System.Linq;

namespace LorviVan.Controllers
{
    /// <summary>
    /// With [controller], the route becomes api/GetItemPropertyValueClient.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemPropertyValueClientController : ControllerBase
    {
        private readonly ILogger<GetItemPropertyValueClientController> _logger;
        public GetItemPropertyValueClientController(ILogger<GetItemPropertyValueClientController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetItemPropertyValueClient")]
        public async Task<IActionResult> Post([FromBody] GetItemPropertyValueClient values)
        {
            // Per-request id, used only when building the not-found response below.
            string _trackId = Guid.NewGuid().ToString();
            var message = new ApplicationMessages();

            try
            {
                // The token check reads from the same body object that later becomes the query
                // input, so a request that fails here never reaches the repository.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryItemProperty _nornevelRepo = new RepositoryItemProperty();
                    // Unlike the ItemRef endpoint, the full request object is passed, so which
                    // body fields filter the query is decided by the repository.
                    var response = await _nornevelRepo.GetItemPropertyValueClient(values);

                    #region Succes
                    // Rows present means success; zero rows fall through to the not-found handler,
                    // and a null result throws inside Any and is caught as 804.
                    if (response.Any())
                    {
                        message.Object = response;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    #endregion

                    #region Error
                    string errorMessage = "Application Error : Item Not Found";
                    // The serialized body, the endpoint label and the track id are passed so the
                    // not-found envelope can refer back to this request.
                    ApplicationMessages result = new ApplicationResponseHandler().ResponseHandler(errorMessage, JsonConvert.SerializeObject(values), "GetItemPropertyValueClient", _trackId);
                    return Ok(result);
                    #endregion
                }
                else
                {
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when one exists; only a single level
                // is inspected.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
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
