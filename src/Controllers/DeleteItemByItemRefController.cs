/*
 * Handles a POST whose body carries an item id and token data. It checks that the id is present,
 * validates the token with TokenValidation.TokenValidations, and then has RepositoryItem delete
 * the item. The repository reply is wrapped by ApplicationResponseHandler together with the
 * serialized request and a fresh request id. Every outcome, failures included, returns HTTP 200
 * with an ApplicationMessages body, so callers must read Code and IsOk rather than the status.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using Swashbuckle.AspNetCore.Annotations;
using System;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DeleteItemByItemRefController : ControllerBase
    {
        private readonly ILogger<DeleteItemByItemRefController> _logger;

        public DeleteItemByItemRefController(ILogger<DeleteItemByItemRefController> logger)
        {
            _logger = logger;
        }

        [SwaggerOperation(Description = "https://vendor.example/docs/deleteitem")]
        [HttpPost(Name = "DeleteItemByItemRef")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "ASP0018:Unused route parameter", Justification = "<Pending>")]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public IActionResult Post([FromBody] DeleteItemByItemRef values)
        {
            // A new GUID is made for each request and passed to the response handler along with
            // the operation name.
            string RequestId = Guid.NewGuid().ToString();

            ApplicationMessages result = new();

            try
            {
                // The id check runs before token validation, so a body with no ItemId gets this
                // error even when its token would fail.
                if (!values.ItemId.HasValue)
                {

                    var resultValue = "Application Error : PleaseEnterItemId";
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(resultValue, JsonConvert.SerializeObject(values), "DeleteItemByItemRef", RequestId);
                    return Ok(response2);
                }
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryItem Repo = new RepositoryItem();
                    var Response = Repo.DeleteItemByItemRef(values.ItemId);
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(Response, JsonConvert.SerializeObject(values), "DeleteItemByItemRef", RequestId);
                    return Ok(response2);
                }
                // Code 800 marks a rejected token, and the fixed message is returned in place of
                // any repository reply.
                result.Code = "800";
                result.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                result.Object = "Application Error : Token Validation Failed";
                result.IsOk = false;

                return Ok(result);
            }
            catch (Exception ex)
            {
                // Code 804 covers any exception. The inner exception's message is used when one
                // exists, otherwise the exception's own message.
                if (ex.InnerException != null)
                {
                    result.Code = "804";
                    result.IsOk = false;
                    result.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    result.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(result);
                }
                result.Code = "804";
                result.IsOk = false;
                result.ErrorMessage = "Application Error =>  " + ex.Message;
                result.Object = "Application Error =>  " + ex.Message;
                return Ok(result);
            }
        }
    }
}
