/*
 * Serves POST api/GetPartyAddress. Once TokenValidation accepts the body, RepositoryParty returns
 * the PartyAddress list from GetPartyAddress with no filter argument, and the list is wrapped in
 * an ApplicationMessages envelope. Responses are always HTTP 200, with the outcome in Code: "200"
 * for a non-empty list, "202" for null or empty, "401" for a rejected token and "404" for any
 * thrown exception.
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
    public class GetPartyAddressController : ControllerBase
    {
        private readonly ILogger<GetPartyAddressController> _logger;

        public GetPartyAddressController(ILogger<GetPartyAddressController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The ViewModelPartyToken body is used only for token validation. None of its party fields
        /// reach the query.
        /// </summary>
        [HttpPost(Name = "GetPartyAddress")]
        public async Task<IActionResult> Post([FromBody] ViewModelPartyToken values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty repository = new RepositoryParty();
                    List<PartyAddress> Result = await repository.GetPartyAddress();
                    if (Result != null && Result.Count > 0)
                    {
                        message.Object = Result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    // A null or empty list is not treated as an exception here. Object keeps that
                    // value and Code is "202".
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
                // Any exception, including one from the repository call, becomes a "404" body. The
                // inner exception's message is used when present.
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
