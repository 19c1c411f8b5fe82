/*
 * Defines a POST handler that, once the body's token validates, reads party records from
 * RepositoryParty using a limit, a skip and a date string from the body, then wraps them in an
 * ApplicationMessages envelope. The NonController attribute keeps ASP.NET Core from discovering
 * the class as a controller, so its route attributes register no endpoint while that attribute
 * stays. Status travels in the envelope's Code, and the HTTP status is always 200.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [NonController]
    public class GetPartyLimited : ControllerBase
    {
        private readonly ILogger<GetPartyLimited> _logger;

        public GetPartyLimited(ILogger<GetPartyLimited> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetPartyLimited")]
        public IActionResult Post([FromBody] ViewModelItemToken values)
        {
            Extensions.ApplicationMessages message = new();
            try
            {
                // The token is checked before RepositoryParty is created, so a rejected token
                // leaves the repository untouched.
                var Validation = TokenValidation.TokenValidations(values);
                if (Validation)
                {
                    RepositoryParty RI = new();
                    // Absent paging values default to limit 1 and skip 1, so a body with neither
                    // value sends (1, 1). DateToString is passed as given, which may be null.
                    var result = RI.GetPartyLimited(values.Limited ?? 1, values.Skip ?? 1, values.DateToString);
                    if (result != null && result.Count > 0)
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // A null result and an empty collection are handled the same way, both
                        // giving Code 202 and IsOk false.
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
            catch (Exception ex)
            {
                // Any exception becomes Code 404, carrying the inner exception's message when one
                // is present and the outer message otherwise.
                if (ex.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }
            }
        }
    }
}
