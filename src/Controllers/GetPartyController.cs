/*
 * Serves POST api/GetParty. Once TokenValidation accepts the body, RepositoryParty returns its
 * Party list with no filter argument, and the list is wrapped in an ApplicationMessages envelope.
 * The outcome is carried in Code while the HTTP status stays 200: "200" for a non-empty list,
 * "202" for a null or empty one, "401" for a rejected token and "404" for any exception.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks;
using LorviVan.Model.Nornevel;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyController : ControllerBase
    {
        private readonly ILogger<GetPartyController> _logger;

        public GetPartyController(ILogger<GetPartyController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The body type here is ViewModelsToken, and it is only passed to TokenValidations.
        /// </summary>
        [HttpPost(Name = "GetParty")]
        public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    List<Party> Result = await repository.GetParty();
                    if (Result != null && Result.Count > 0)
                    {
                        message.Object = Result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // Object keeps the null or empty list, so callers see it next to Code "202"
                    // and IsOk false.
                    message.Object = Result;
                    message.IsOk = false;
                    message.Code = "202";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }

                // Only reached when TokenValidations returned false.
                message.Code = "401";
                message.ErrorMessage = "Application Error : Token Validation Failed";
                message.Object = "Application Error : Token Validation Failed"; message.IsOk = false;
                return Ok(message);
            }
            catch (Exception ex)
            {
                // Any exception becomes Code "404", using the inner exception's message when there
                // is one.
                if (ex.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false; message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "404";
                    message.IsOk = false; message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }
            }
        }
    }
}
