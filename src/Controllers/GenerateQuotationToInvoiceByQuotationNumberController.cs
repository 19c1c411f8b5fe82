/*
 * Converts a quotation into an invoice, looking it up by its quotation number instead of its id.
 * The flow is a token check, a required Number, a fetch of the quotation with its items, mapping
 * through AutoMapperInvoice.CreateQuotationNumber, and overwriting QuotationRef, Email and
 * Creator. It then calls the same GenerateInvoiceByQuotationId repository method as the id-based
 * endpoint. Responses carry a per-request GUID tracking id. A bad token yields HTTP 401 with code
 * "800"; a missing number, an unknown quotation and exceptions yield HTTP 400, with code "804" for
 * exceptions.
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
    public class GenerateQuotationToInvoiceByQuotationNumberController : ControllerBase
    {
        private readonly ILogger<GenerateQuotationToInvoiceByQuotationNumberController> _logger;

        public GenerateQuotationToInvoiceByQuotationNumberController(ILogger<GenerateQuotationToInvoiceByQuotationNumberController> logger)
        {
            _logger = logger;
        }
        // POST api/<controller>
        [HttpPost(Name = "GenerateQuotationToInvoiceByQuotationNumber")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(Extensions.ApplicationMessages))]

        public async Task<IActionResult> Post([FromBody] GenerateQuotationToInvoiceByQuotationNumber values)
        {
            // Both repositories are instantiated per request, before the try block.
            Repository.Nornevel.SLS.RepositoryQuotation repositoryQuotation = new Repository.Nornevel.SLS.RepositoryQuotation();
            Repository.Nornevel.SLS.RepositoryInovice _invoiceRepository = new Repository.Nornevel.SLS.RepositoryInovice();
            // Generate a tracking ID
            var _trackId = Guid.NewGuid().ToString();

            // Filled and returned only by the catch block.
            Extensions.ApplicationMessages message = new Extensions.ApplicationMessages();
            try
            {
                // Check token validity
                bool tokenValidation = Repository.TokenValidation.TokenValidations(values);

                if (!tokenValidation)
                {
                    // The same token-failure shape as the id-based endpoint: HTTP 401, code "800"
                    // and an empty Object.
                    return Unauthorized(new Extensions.ApplicationMessages
                    {
                        Code = "800",
                        ErrorMessage = "توکن معتبر نیست",
                        IsOk = false,
                        Object = ""
                    });
                }

                // Validate mandatory fields
                if (!values.Number.HasValue)
                {
                    // Number is nullable. Without it the request stops with HTTP 400 before the
                    // quotation lookup.
                    return BadRequest(new ApplicationResponseHandler().ResponseHandler(
                        "Application Error : Number Required",
                        JsonConvert.SerializeObject(values),
                        "GenerateQuotationToInvoiceByQuotationId",
                        _trackId));
                }




                // Get the quotation with its items
                var quotationsResult =await repositoryQuotation.GetQuotationQuotationItemByQuotationRefForInvoiceByNumber( values.Number);

                // Check if quotation exists
                if (quotationsResult == null)
                {
                    // A null result from the number lookup means no quotation has that number.
                    return BadRequest(new ApplicationResponseHandler().ResponseHandler(
                        "Application Error : Cant Find Quotation Ref",
                        JsonConvert.SerializeObject(values),
                        "GenerateQuotationToInvoiceByQuotationId",
                        _trackId));
                }

                // Prepare invoice ViewModel
                var viewModel = AutoMapperInvoice.CreateQuotationNumber(quotationsResult, values);
                // These run after the mapper, so their values win. QuotationRef is the id of the
                // quotation found by number, which means the invoice is linked by id even though
                // the request used the number. Date is not reassigned here and keeps whatever the
                // mapper produced.
                viewModel.QuotationRef = quotationsResult.QuotationId;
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

                // The success envelope is returned without the logger call that the id-based
                // endpoint makes.
                return Ok(successResponse);
            }
            catch (Exception ex)
            {
                // Exceptions become HTTP 400 with code "804". The inner exception's message is
                // used when one exists.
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
