/*
 * Exposes a POST endpoint that takes a receipt request, logs it, checks its token, asks the
 * receipt repository to generate the receipt and wraps the repository's string output in a
 * response. Every outcome, including token rejection and exceptions, is returned with HTTP 200.
 * Callers must read the Code and IsOk fields in the body to tell success from failure.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Model;
using static LorviVan.Model.DTO.DataModelReceipt;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.RPA;
using LorviVan.ResponeHandler;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateReceiptController : ControllerBase
    {
        private readonly ILogger<GenerateReceiptController> _logger;
        private readonly LogWriter _log;
        public GenerateReceiptController(ILogger<GenerateReceiptController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }

        /// <summary>
        /// Generate Receipt
        /// </summary>
        /// <returns></returns>
        [HttpPost(Name = "GenerateReceipt")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GenerateReceipt values)
        {
            // A fresh identifier for each request. Only the success path passes it on, to the
            // response handler.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // Logs the full serialized request body before validation, so rejected and failing
            // calls are also recorded.
            _log._CallMethod_("GenerateReceipt | " + JsonConvert.SerializeObject(values));
            try
            {
                //TokenValidattion
                if (TokenValidation.TokenValidations(values))
                {
                    // A new repository is created for each call rather than injected.
                    RepositoryReceipt _Repository = new RepositoryReceipt();

                    string _OutPut = await _Repository.GenerateReceipt(values);
                    // The request is serialized again here so the handler receives the input
                    // together with the repository output and the track id.
                    var result = new ApplicationResponseHandler().ResponseHandler(_Result: _OutPut, _InputJson: JsonConvert.SerializeObject(values), _PostName: "GenerateQuotationByCode", _TrackID: _trackId);

                    return Ok(result);


                }
                else
                {
                    // Code 800 marks a token rejection. Object carries an English description that
                    // is also written to the log.
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("GenerateQuotationByCode | " + message.Object?.ToString());

                    return Ok(message);

                }


            }
            catch (Exception ex)
            {
                // When an inner exception exists, its message is reported instead of the outer
                // one. Both branches use code 804.
                if (ex.InnerException != null)
                {
                    message.Code = "804";   // Error In API
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("GenerateQuotationByCode | " + message.Object?.ToString());
                    return Ok(message);
                }
                else
                {
                    message.Code = "804";   // Error In API
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("GenerateQuotationByCode | " + message.Object?.ToString());
                    return Ok(message);
                }
            }
        }
    }
}
