/*
 * Returns the loaded Nornevel configuration object to an authenticated caller through a single
 * POST action. Success, a missing configuration and exceptions are all answered with HTTP 200 and
 * told apart by the ApplicationMessages Code. Code 200 carries the configuration, 201 means none
 * was loaded, and 404 carries the error message.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using System.Diagnostics;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class NornevelConfigurationController : ControllerBase
    {
        private readonly ILogger<NornevelConfigurationController> _logger;

        public NornevelConfigurationController(ILogger<NornevelConfigurationController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Authorize rejects unauthenticated requests before the action runs, so the configuration
        /// reaches only callers with a valid authentication ticket.
        /// </summary>
        [Authorize]
        [HttpPost(Name = "NornevelConfiguration")]
        public async Task<IActionResult> Post()
        {
            var message = new ApplicationMessages();

            try
            {
                StackTrace st = new StackTrace(true);
                StackFrame sf = st.GetFrame(0);
                int lineNumber = sf.GetFileLineNumber();
                string methodName = sf.GetMethod().Name;
                Type reflectedType = sf.GetMethod().ReflectedType;

                var config = NornevelConfiguration.GetNornevelConfiguration();
                if (config != null)
                {
                    // The whole configuration object is serialized into the response body.
                    message.Object = config;
                    message.IsOk = true;
                    message.Code = "200";
                    message.ErrorMessage = "Success";
                    return Ok(message);
                }
                else
                {

                    message.Code = "201";
                    message.ErrorMessage = "Application Error : NornevelConfiguration.GetNornevelConfiguration NULL";
                    message.Object = _logger;
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception e)
            {
                // When an inner exception exists, its message replaces the outer one in both
                // ErrorMessage and Object.
                if (e.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    return Ok(message);
                }
                else
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + e.Message;
                    message.Object = "Application Error =>  " + e.Message;
                    return Ok(message);
                }
            }
        }
    }
}
