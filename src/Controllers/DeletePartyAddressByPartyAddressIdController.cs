/*
 * Deletes one party address by its id on request from an API caller. It first checks that
 * PartyAddressId has a value, then validates the token data in the same body with
 * TokenValidation.TokenValidations. Only then does it call
 * RepositoryParty.DeletePartyAddressByPartyAddressId and pass the reply through
 * ApplicationResponseHandler with the serialized request and a per-request GUID. The method is
 * declared async but awaits nothing, so it completes synchronously. All results, including a
 * rejected token and thrown exceptions, come back as HTTP 200 with an ApplicationMessages body
 * whose Code and IsOk carry the real outcome.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class DeletePartyAddressByPartyAddressIdController : ControllerBase
    {
        private readonly ILogger<DeletePartyAddressByPartyAddressIdController> _logger;

        public DeletePartyAddressByPartyAddressIdController(ILogger<DeletePartyAddressByPartyAddressIdController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "DeletePartyAddressByPartyAddressId")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Reliability", "CA2007:Consider calling ConfigureAwait on the awaited task", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "ASP0018:Unused route parameter", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Roslynator", "RCS1047:Non-asynchronous method name should not end with 'Async'.", Justification = "<Pending>")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] DeletePartyAddressViewModel values)
        {
            // Each call gets its own request id, which the response handler receives with the
            // operation name.
            string RequestId = Guid.NewGuid().ToString();
            ApplicationMessages result = new ApplicationMessages();

            try
            {
                // A missing id is reported before the token is checked, so such a request never
                // reaches token validation or the repository.
                if (!values.PartyAddressId.HasValue)
                {
                    var resultValue = "Application Error : pleaseEnterPartyAddressId";
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(resultValue, JsonConvert.SerializeObject(values), "DeletePartyAddressByPartyAddressId", RequestId);
                    return Ok(response2);
                }
                if (LorviVan.Repository.TokenValidation.TokenValidations(values))
                {
                    RepositoryParty Repo = new();
                    // The nullable id is passed through unchanged, since the check above has
                    // already ensured it has a value.
                    var Response = Repo.DeletePartyAddressByPartyAddressId(values.PartyAddressId);
                    ApplicationMessages response2 = new ApplicationResponseHandler().ResponseHandler(Response, JsonConvert.SerializeObject(values), "DeletePartyAddressByPartyAddressId", RequestId);
                    return Ok(response2);
                }
                // A failed token check returns code 800 with a fixed message, and nothing is
                // deleted.
                result.Code = "800";
                result.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                result.Object = "Application Error : Token Validation Failed";
                result.IsOk = false;

                return Ok(result);
            }
            catch (Exception ex)
            {
                // Any exception becomes code 804, preferring the inner exception's message when
                // there is one.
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
