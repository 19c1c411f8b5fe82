/*
 * Deletes a quotation by id on request from an API caller. It checks that QuotationId is present,
 * then validates the token data in the same body with TokenValidation.TokenValidations, and only
 * then calls RepositoryQuotation.DeleteQuotationByQuotationRef. The repository reply goes through
 * ApplicationResponseHandler with the serialized request, the operation name and a per-request
 * GUID. Every path, errors included, answers HTTP 200 with an ApplicationMessages body, so the
 * result must be read from Code and IsOk.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class DeleteQuotationByQuotationRefController : ControllerBase
    {
        private readonly ILogger<DeleteQuotationByQuotationRefController> _logger;

        public DeleteQuotationByQuotationRefController(ILogger<DeleteQuotationByQuotationRefController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "DeleteQuotationByQuotationRef")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "ASP0018:Unused route parameter", Justification = "<Pending>")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public IActionResult Post([FromBody] DeleteQuotationByQuotationRef values)
        {
            // A new GUID per request lets the response handler tag this reply.
            string RequestId = Guid.NewGuid().ToString();

            ApplicationMessages result = new();

            try
            {
                // The id check comes before token validation, so a missing QuotationId is reported
                // whatever the token holds.
                if (!values.QuotationId.HasValue)
                {

                    var resultValue = "Application Error : PleaseEnterQuotationId";
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(resultValue, JsonConvert.SerializeObject(values), "DeleteQuotationByQuotationRef", RequestId);
                    return Ok(response2);
                }
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryQuotation Repo = new RepositoryQuotation();
                    var Response = Repo.DeleteQuotationByQuotationRef(values.QuotationId);
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(Response, JsonConvert.SerializeObject(values), "DeleteQuotationByQuotationRef", RequestId);
                    return Ok(response2);
                }
                // A rejected token returns code 800 with a fixed message, and no delete is
                // attempted.
                result.Code = "800";
                result.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                result.Object = "Application Error : Token Validation Failed";
                result.IsOk = false;

                return Ok(result);
            }
            catch (Exception ex)
            {
                // Code 804 reports any exception, with the inner exception's message taking
                // precedence when present.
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
