/*
 * Handles a POST that checks a token carried in the request body, then loads a page of Party
 * records from RepositoryParty and wraps the outcome in an ApplicationMessages envelope. Each
 * branch, including the exception handler, returns through Ok, so HTTP status stays 200 and the
 * real outcome travels in the envelope's Code, IsOk and ErrorMessage fields.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Collections.Generic;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route comes from the class name without the Controller suffix, giving
    /// api/GetPartyLimited.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyLimitedController : ControllerBase
    {
        private readonly ILogger<GetPartyLimitedController> _logger;

        public GetPartyLimitedController(ILogger<GetPartyLimitedController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetPartyLimited")]
        public IActionResult Post([FromBody] ViewModels.Ixvira.GetPartyLimited values)
        {
            // Created before the try so the catch block can fill and return the same envelope.
            ApplicationMessages applicationMessages = new ApplicationMessages();
            try
            {
                // Token validation runs first; when it fails the repository is never created or
                // queried.
                bool TokenInfo = TokenValidation.TokenValidations(values);
                if (TokenInfo)
                {
                    RepositoryParty repositoryParty = new RepositoryParty();
                    // Null Limited or Skip fall back to 1, so a body with neither set calls
                    // GetPartyLimited(1, 1, DateToString).
                    List<Party> model = repositoryParty.GetPartyLimited(values.Limited??1, values.Skip??1, values.DateToString);
                    if (model != null && model.Count > 0)
                    {
                        applicationMessages.Object = model;
                        applicationMessages.IsOk = true;
                        applicationMessages.Code = "200";
                        applicationMessages.ErrorMessage = "Success";
                        return Ok(applicationMessages);
                    }
                    else
                    {
                        // A null list and an empty list both land here, so Object may be null
                        // alongside Code "202".
                        applicationMessages.Object = model;
                        applicationMessages.IsOk = false;
                        applicationMessages.Code = "202";
                        applicationMessages.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(applicationMessages);
                    }
                }
                else
                {
                    // Failure is signalled only by Code "401" and IsOk false in the body.
                    applicationMessages.Code = "401";
                    applicationMessages.ErrorMessage = "Application Error : " + "Token Validation Failed";
                    applicationMessages.Object = "Application Error : " + "Token Validation Failed";
                    applicationMessages.IsOk = false;
                    return Ok(applicationMessages);
                }
            }
            catch (Exception exception)
            {
                // The inner exception's message is preferred when present; both branches report
                // Code "404" whatever the exception type.
                if (exception.InnerException != null)
                {
                    applicationMessages.Code = "404";
                    applicationMessages.IsOk = false;
                    applicationMessages.ErrorMessage = "Application Error => " + exception.InnerException.Message;
                    applicationMessages.Object = "Application Error => " + " " + exception.InnerException.Message;
                    return Ok(applicationMessages);
                }
                else
                {
                    applicationMessages.Code = "404";
                    applicationMessages.IsOk = false;
                    applicationMessages.ErrorMessage = "Application Error => " + " " + exception.Message;
                    applicationMessages.Object = "Application Error => " + " " + exception.Message;
                    return Ok(applicationMessages);

                }
            }
        }
    }
}
