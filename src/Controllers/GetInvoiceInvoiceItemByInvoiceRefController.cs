/*
 * Serves one POST endpoint that looks up a single invoice with its items by InvoiceRef. It takes a
 * GetInvoiceInvoiceItemByInvoiceRef request model and validates that model's token. It then
 * requires InvoiceRef to have a value before asking RepositoryInovice. A missing reference or an
 * absent result is answered through ApplicationResponseHandler with a per-request track id. A
 * found result, a token failure or an exception is answered in an ApplicationMessages envelope.
 * The codes are 200, 800 and 804. Every reply is sent through Ok, so HTTP status is always 200.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Model.Nornevel;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Repository.Nornevel.SLS;
using Newtonsoft.Json;
using LorviVan.ResponeHandler;
using LorviVan.Repository;

namespace LorviVan.Controllers
{
    /// <summary>
    /// Routed as api/GetInvoiceInvoiceItemByInvoiceRef from the class name.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByInvoiceRefController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByInvoiceRefController> _logger;

        public GetInvoiceInvoiceItemByInvoiceRefController(ILogger<GetInvoiceInvoiceItemByInvoiceRefController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The Produces attributes only describe responses to API tooling; they declare status 200
        /// and ApplicationMessages as the error shape.
        /// </summary>
        [HttpPost(Name = "GetInvoiceInvoiceItemByInvoiceRef")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetInvoiceInvoiceItemByInvoiceRef values)
        {
            // A new GUID per request ties this call to any failure reply built by
            // ApplicationResponseHandler.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {

                    // The requested InvoiceRef is written to the log before the InvoiceRef check.
                    _logger.LogInformation("GetInvoiceInvoiceItemByInvoiceRef InvoiceRef: {InvoiceRef}", values.InvoiceRef);

                    // InvoiceRef is a nullable value; a request without it ends here, and the
                    // repository is never created.
                    if (!values.InvoiceRef.HasValue)
                    {
                        var BadApplicationMessage = "Application Error : Please Enter InvoiceRef";
                        // The body is re-serialized with Newtonsoft and passed on with the
                        // endpoint name and track id; the handler's result is returned as is.
                        var ResponseModel = new ApplicationResponseHandler().ResponseHandler(BadApplicationMessage, JsonConvert.SerializeObject(values), "GetInvoiceInvoiceItemByInvoiceRef", _trackId);
                        return Ok(ResponseModel);
                    }

                    RepositoryInovice Repository = new RepositoryInovice();

                    // The result is used directly; its shape decides the null test below.
                    var model = Repository.GetInvoiceInvoiceItemByInvoiceRef(values.InvoiceRef);
                    // Any non-null result counts as success; unlike the list endpoints, no item
                    // count is checked.
                    if (model != null)
                    {

                        // The full serialized result is written to the log at error level before
                        // the reply is sent.
                        _logger.LogError(JsonConvert.SerializeObject(model));

                        message.Object = model;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }

                    // This path is reached only when the result is null, so what is logged is the
                    // serialized null.
                    _logger.LogError(JsonConvert.SerializeObject(model));
                    var ApplicationMessageFailureResult = "Application Error : Not Found Invoice With This Id";
                    var ResponseModelResult = new ApplicationResponseHandler().ResponseHandler(ApplicationMessageFailureResult, JsonConvert.SerializeObject(values), "GetInvoiceInvoiceItemByInvoiceRef", _trackId);
                    return Ok(ResponseModelResult);
                }

                // This endpoint reports token failure as Code 800 and exceptions as 804.
                // ErrorMessage holds a non-English text and Object holds the English one.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // The inner exception's message is preferred when it exists; both branches report
                // Code 804.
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
