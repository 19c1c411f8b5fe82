/*
 * Converts an existing quotation, looked up by its id, into an invoice. The request is logged and
 * its token checked, then QuotationId is required and the quotation is fetched with its items.
 * AutoMapperInvoice.CreateQuotationId builds the invoice view model, and QuotationRef, Date, Email
 * and Creator are then overwritten from the quotation and the request before
 * GenerateInvoiceByQuotationId runs. A GUID tracking id created per request goes to every
 * ApplicationResponseHandler response. Failures use real HTTP statuses: 401 for a bad token, and
 * 400 for a missing id, an unknown quotation or an exception.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Text.Json;
using System.Threading.Tasks;

// For more information on enabling Web API for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateQuotationToInvoiceByQuotationIdController : ControllerBase
    {
        private readonly ILogger<GenerateQuotationToInvoiceByQuotationIdController> _logger;

        public GenerateQuotationToInvoiceByQuotationIdController(ILogger<GenerateQuotationToInvoiceByQuotationIdController> logger)
        {
            _logger = logger;
        }
        // POST api/<controller>
        [HttpPost(Name = "GenerateQuotationToInvoiceByQuotationId")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(Extensions.ApplicationMessages))]

        public async Task<IActionResult> Post([FromBody] GenerateQuotationToInvoiceByQuotationId values)
        {
            // Both repositories are created per request, before the try block.
            Repository.Nornevel.SLS.RepositoryQuotation repositoryQuotation = new Repository.Nornevel.SLS.RepositoryQuotation();
            Repository.Nornevel.SLS.RepositoryInovice _invoiceRepository = new Repository.Nornevel.SLS.RepositoryInovice();
            // Generate a tracking ID
            var _trackId = Guid.NewGuid().ToString();

            // Used only by the catch block; the other branches build their own responses.
            Extensions.ApplicationMessages message = new Extensions.ApplicationMessages();
            try
            {
                // Log the request
                Extensions.LogWriter._LoggerMe(
                    JsonConvert.SerializeObject(values),
                    "",
                    "");

                // Check token validity
                bool tokenValidation = Repository.TokenValidation.TokenValidations(values);

                // A bad token gets HTTP 401 with code "800", a Persian message and an empty
                // Object, without the tracking id.
                if (!tokenValidation)
                {
                    return Unauthorized(new Extensions.ApplicationMessages
                    {
                        Code = "800",
                        ErrorMessage = "توکن معتبر نیست",
                        IsOk = false,
                        Object = ""
                    });
                }

                // Validate mandatory fields
                if (!values.QuotationId.HasValue)
                {
                    // QuotationId is nullable. A missing id is rejected with HTTP 400 before any
                    // repository call, and the serialized request and tracking id are passed to
                    // the response handler.
                    return BadRequest(new ApplicationResponseHandler().ResponseHandler(
                        "Application Error : QuotationId Required",
                        JsonConvert.SerializeObject(values),
                        "GenerateQuotationToInvoiceByQuotationId",
                        _trackId));
                }


                // Get the quotation with its items
                var quotationsResult =await repositoryQuotation.GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId(values.QuotationId);

                // Check if quotation exists
                if (quotationsResult == null)
                {
                    // A null result from the id lookup means no quotation matched, and the request
                    // stops before an invoice is built.
                    return BadRequest(new ApplicationResponseHandler().ResponseHandler(
                        "Application Error : Cant Find Quotation Ref",
                        JsonConvert.SerializeObject(values),
                        "GenerateQuotationToInvoiceByQuotationId",
                        _trackId));
                }

                // Prepare invoice ViewModel
                var viewModel = AutoMapperInvoice.CreateQuotationId(quotationsResult, values);
                // These assignments run after the mapper, so they replace whatever
                // CreateQuotationId set for the same fields. QuotationRef and Date come from the
                // stored quotation, while Email and Creator come from the request.
                viewModel.QuotationRef = quotationsResult.QuotationId;
                viewModel.Date = quotationsResult.Date;
                viewModel.Email = values.Email;
                viewModel.Creator = values.Creator;



                // Generate the invoice
                var invoiceResult =await _invoiceRepository.GenerateInvoiceByQuotationId(viewModel);

                // Return success response
                var successResponse = new ApplicationResponseHandler().ResponseHandler(
                    invoiceResult,
                    JsonConvert.SerializeObject(values),
                    "GenerateQuotationToInvoiceByQuotationId",
                    _trackId);

                // The success envelope is written to the injected logger at error level before it
                // is returned.
                _logger.LogError(JsonConvert.SerializeObject(successResponse));

                return Ok(successResponse);
            }
            catch (Exception ex)
            {
                // Exceptions are reported with code "804" and HTTP 400. The inner exception's
                // message is preferred when present.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return BadRequest(message);

                }
                else
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return BadRequest(message);
                }
            }
        }
    }
}
