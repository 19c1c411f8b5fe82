/*
 * Serves one POST endpoint that finds invoices and their items by invoice number. It takes a
 * GetInvoiceInvoiceItemByNumber request model and checks its token. It then awaits
 * RepositoryInovice for the given Number and tests the result with LINQ Any. A match is returned
 * in an ApplicationMessages envelope with Code 200. No match is answered through
 * ApplicationResponseHandler with a fresh track id. A token failure gives 800 and an exception
 * gives 804, and every reply goes through Ok.
 */
using System;
using System.Linq;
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
    /// The route resolves to api/GetInvoiceInvoiceItemByNumber.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByNumberController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByNumberController> _logger;

        public GetInvoiceInvoiceItemByNumberController(ILogger<GetInvoiceInvoiceItemByNumberController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// These attributes feed API descriptions only: status 200 for success and
        /// ApplicationMessages for errors.
        /// </summary>
        [HttpPost(Name = "GetInvoiceInvoiceItemByNumber")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetInvoiceInvoiceItemByNumber values)
        {
            // A fresh GUID per call, passed only to the no-match reply so that reply can be traced
            // to this request.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The token is carried in the posted model; a failing model skips the repository
                // entirely.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryInovice Repository = new RepositoryInovice();

                    // Number goes to the repository unchecked, and the awaited result must be an
                    // enumerable for Any below.
                    var model = await Repository.GetInvoiceInvoiceItemByNumber(values.Number);
                    // Any succeeds on one or more elements. A null result would throw
                    // ArgumentNullException here and come back through the catch block as Code
                    // 804.
                    if (model.Any())
                    {
                        message.Object = model;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // An empty result is handed to ApplicationResponseHandler together with the
                    // serialized request, endpoint name and track id.
                    var ApplicationMessageFailureResult = "Application Error : Not Found Invoice With This Number";
                    var ResponseModelResult = new ApplicationResponseHandler().ResponseHandler(ApplicationMessageFailureResult, JsonConvert.SerializeObject(values), "GetInvoiceInvoiceItemByNumber", _trackId);
                    return Ok(ResponseModelResult);
                }

                // Token failure uses Code 800 here, not 401, and the HTTP status from Ok remains
                // 200.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }

            catch (Exception ex)
            {
                // A wrapped exception is reported by its inner message, otherwise by its own; both
                // set Code 804.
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
