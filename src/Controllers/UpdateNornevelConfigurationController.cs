/*
 * Exposes an authorized POST endpoint that logs the incoming settings as JSON, hands them to
 * NornevelConfiguration.UpdateNornevelConfiguration, and wraps the outcome in an
 * ApplicationMessages body. Both success and failure come back with HTTP 200, so callers must read
 * IsOk and Code to tell them apart.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdateNornevelConfigurationController : ControllerBase
    {
        private readonly ILogger<UpdateNornevelConfigurationController> _logger;
        private readonly LogWriter _log;

        public UpdateNornevelConfigurationController(ILogger<UpdateNornevelConfigurationController> logger
            , LogWriter log)
        {
            _logger = logger;
            _log = log;
        }

        // update NornevelConfiguration
        [Authorize]
        [HttpPost(Name = "UpdateNornevelConfiguration")]
        public async Task<IActionResult> Post([FromBody] ConfigNornevelConfigurationUpdate values)
        {

            ApplicationMessages message = new ApplicationMessages();
            // The full request body is serialized into the call log before any work is done, so a
            // request that later fails still leaves a record of its input.
            _log._CallMethod_("UpdateNornevelConfiguration | " + JsonConvert.SerializeObject(values));

            try
            {
                NornevelConfiguration.UpdateNornevelConfiguration(values);

                message.Object = "Success";
                message.IsOk = true;
                message.Code = "200";
                message.ErrorMessage = "Success";
                return Ok(message);
            }
            catch (Exception e)
            {
                // When an inner exception exists, its message is reported instead of the outer
                // one, which is often only a wrapper. Either branch sets Code to "404" and IsOk to
                // false but still returns through Ok, so the HTTP status stays 200.
                if (e.InnerException != null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    _log._Logger_("UpdateNornevelConfiguration | " + message.ErrorMessage);

                    return Ok(message);
                }
                message.Code = "404";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + e.Message;
                message.Object = "Application Error =>  " + e.Message;
                _log._Logger_("UpdateNornevelConfiguration | " + message.ErrorMessage);
                return Ok(message);
            }
        }
    }
    
}
