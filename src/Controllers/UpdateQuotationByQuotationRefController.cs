/*
 * Handles a POST that updates a quotation. It checks the token carried in the request body,
 * requires a QuotationId, and confirms through RepositoryQuotation that a quotation with that id
 * can be found. It then saves the request and wraps the save result with
 * ApplicationResponseHandler. A fresh tracking id is generated for each request and passed to
 * every ResponseHandler call, so all responses from one request share it. Validation failures
 * return 401 or 400, while any exception becomes an ApplicationMessages body with Code "804" under
 * HTTP 200.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using LorviVan.ResponeHandler;
using Serilog;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.SLS;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Authorization;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdateQuotationByQuotationRefController : ControllerBase
    {
        private readonly ILogger<UpdateQuotationByQuotationRefController> _logger;
        private readonly LogWriter _log;

        public UpdateQuotationByQuotationRefController(ILogger<UpdateQuotationByQuotationRefController> logger
            , LogWriter log)
        {
            _logger = logger;
            _log = log;
        }

        // update QuotationByQuotationRef
        [HttpPost(Name = "UpdateQuotationByQuotationRef")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]

        public async Task<IActionResult> Post([FromBody] UpdateQuotationByQuotationRef values)
        {

            string _trackId = Guid.NewGuid().ToString();

            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The token is checked from the request model itself rather than through an
                // Authorize attribute. A failure returns 401 with Code "800" and an empty Object.
                if (!TokenValidation.TokenValidations(values))
                {
                    return Unauthorized(new ApplicationMessages()
                    {
                        Code = "800",
                        ErrorMessage = "توکن معتبر نیست",
                        IsOk = false,
                        Object = ""
                    });
                }
                // QuotationId is nullable, so a missing value is caught here before it reaches the
                // repository lookup.
                if (!values.QuotationId.HasValue)
                {
                    return BadRequest(new ApplicationResponseHandler().ResponseHandler("Application Error : QuotationId Required", JsonConvert.SerializeObject(values),
                      "UpdateQuotationByQuotationRef",
                    _trackId));

                }
                var _quotationRepository = new RepositoryQuotation();

                // check QuotationRef is Exists 
                var quotation = await _quotationRepository.GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId(values.QuotationId);
                // A null lookup result stops the request with 400 before SaveQuotation runs, so
                // nothing is written for an id that cannot be found.
                if (quotation == null)
                {

                    return BadRequest(new ApplicationResponseHandler().ResponseHandler("Application Error : Cant Find Quotation Ref", JsonConvert.SerializeObject(values),
                      "GenerateQuotationToInvoiceByQuotationId",
                    _trackId));
                }

                var result = await _quotationRepository.SaveQuotation(values);

                var PackageDetailResult =
                    new ApplicationResponseHandler().ResponseHandler(result, JsonConvert.SerializeObject(values),
                     "UpdateQuotationByQuotationRef",
                    _trackId);
                return Ok(PackageDetailResult);
            }
            catch (Exception e)
            {
                // The inner exception's message is used when one is present. Both branches log the
                // message and return through Ok, so errors carry Code "804" in a 200 response.
                if (e.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    _log._Logger_("VariableConfiguration | " + message.ErrorMessage);

                    return Ok(message);
                }
                message.Code = "804";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + e.Message;
                message.Object = "Application Error =>  " + e.Message;
                _log._Logger_("VariableConfiguration | " + message.ErrorMessage);
                return Ok(message);
            }
        }



    }
}
