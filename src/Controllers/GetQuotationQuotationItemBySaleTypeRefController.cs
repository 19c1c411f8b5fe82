/*
 * Serves a POST endpoint that returns quotation items for a sale type reference, wrapped in an
 * ApplicationMessages envelope. The request body is token-checked first, and only on success is
 * the repository queried with its SaleTypeRef; the list it returns becomes the envelope's Object.
 * Every outcome, failures included, goes back as HTTP 200, with the real status carried in the
 * envelope's Code and IsOk fields.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetQuotationQuotationItemBySaleTypeRefController : ControllerBase
    {

        private readonly ILogger<GetQuotationQuotationItemBySaleTypeRefController> _logger;

        public GetQuotationQuotationItemBySaleTypeRefController(ILogger<GetQuotationQuotationItemBySaleTypeRefController> logger)
        {
            _logger = logger;
        }

        #region PostQuotationQuotationItemBySaleTypeRef
        [HttpPost(Name = "GetQuotationQuotationItemBySaleTypeRef")]
        public async Task<IActionResult> Post([FromBody] ViewModeInvoice values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The token check runs before any database work; a false result skips the
                // repository entirely and answers with Code "401".
                if (LorviVan.Repository.TokenValidation.TokenValidations(values))
                {
                    var repository = new Repository.Nornevel.SLS.RepositoryQuotation();
                    var result = await repository.GetQuotationQuotationItemBySaleTypeRef(values.SaleTypeRef);

                    // A null result and an empty list are both treated as no data: each gets Code
                    // "202" and IsOk false, with the raw result (null or empty) still placed in
                    // Object.
                    if (result is not null && result.Count > 0)
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }

                }
                else
                {
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }
            }
            catch (Exception exception)
            {
                // When an inner exception exists its message is reported instead of the outer one,
                // so a wrapped data-access error surfaces its own text; both branches use Code
                // "404" whatever the exception type.
                if (exception.InnerException is not null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + exception.InnerException.Message;
                    message.Object = "Application Error =>  " + exception.InnerException.Message;
                    return Ok(message);
                }
                message.Code = "404";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + exception.Message;
                message.Object = "Application Error =>  " + exception.Message;
                return Ok(message);
            }
        }
        #endregion
    }

}
