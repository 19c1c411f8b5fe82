/*
 * Serves one GET endpoint that loads configuration from the repository and wraps it in an
 * ApplicationMessages envelope. Every outcome returns HTTP 200, and success, an empty result and a
 * caught exception are told apart only by IsOk and Code ("200", "202" or "804"). The empty and
 * error cases are written through LogWriter with a "VariableConfiguration | " prefix before
 * returning.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.FMK;
using LorviVan.ViewModels.Nornevel;
using System.Text.Json;
using static LorviVan.ViewModels.Nornevel.ViewModelNornevelConfiguration;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class VariableConfigurationController : ControllerBase
    {
        private readonly ILogger<VariableConfigurationController> _logger;
        private readonly LogWriter _log;
        public VariableConfigurationController(ILogger<VariableConfigurationController> logger, LogWriter log)
        {
            _logger = logger; _log = log;
        }

        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpGet(Name = "VariableConfiguration")]
        public async Task<IActionResult> Get()
        {
            ApplicationMessages message = new ApplicationMessages();

            try
            {
                // Each call is logged before any repository work, so requests that later fail
                // still leave an entry.
                _log._CallMethod_("VariableConfiguration | NO value");
                RepositoryConfiguration d = new RepositoryConfiguration();
                // A new repository is created per request, and a null result falls through to the
                // "202" branch below.
                ViewModelsConfiguration m = await d.GetConfiguration();
                if (m != null)
                {
                    message.Object = m;
                    message.IsOk = true; message.Code = "200"; message.ErrorMessage = "Success";
                    return Ok(message);
                }

                // A null configuration still yields HTTP 200, so clients must read IsOk and Code
                // rather than the status.
                message.Object = "Result Null Or Empty"; message.IsOk = false; 
                message.Code = "202"; message.ErrorMessage = "Request Result Null Or Empty";
                _log._Logger_("VariableConfiguration | " + message.ErrorMessage);
                return Ok(message);
            }
            catch (Exception ex)
            {
                // When the exception wraps another, the inner message is reported instead of the
                // outer one so the underlying cause reaches the client, while both branches use
                // code "804".
                if (ex.InnerException != null)
                {
                    message.Code = "804"; message.IsOk = false; message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("VariableConfiguration | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    message.Code = "804"; message.IsOk = false; message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("VariableConfiguration | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }


    }

}
