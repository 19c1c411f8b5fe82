/*
 * Reads and changes the application's version number through the SetVersion helper. GET reports
 * the version text plus a value that helper fetches asynchronously. POST changes the four version
 * parts once the caller's password matches one taken from the environment. Both actions wrap every
 * outcome, failures included, in an ApplicationMessages body sent with HTTP 200, so callers must
 * read the body's Code and IsOk rather than the HTTP status.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using System;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetVersionController : ControllerBase
    {
        private readonly ILogger<GetVersionController> _logger;
        public GetVersionController(ILogger<GetVersionController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// On success the synchronous version text goes into ErrorMessage and the awaited result
        /// into Object, so both fields carry data rather than an error.
        /// </summary>
        [HttpGet(Name = "GetVersion")]
        public async Task<IActionResult> GetVersion()
        {
            var message = new ApplicationMessages();
            try
            {
                var v = new SetVersion();
                message.Code = "200";
                message.IsOk = true;
                message.ErrorMessage = v.GetVersion();
                message.Object = await v.GetVersionNornevel();
                return Ok(message);
            }
            catch (Exception e)
            {
                // Any failure becomes Code "404" with IsOk false; when an inner exception exists,
                // its message is reported instead of the outer one.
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


        [HttpPost(Name = "GetVersion")]
        public async Task<IActionResult> Post([FromBody] ViewModelVerson values)
        {
            var message = new ApplicationMessages();
            try
            {
                // If the variable is unset, the built-in fallback becomes the expected password;
                // if it is set to an empty string, the ?? fallback does not apply and the
                // IsNullOrEmpty check rejects every request.
                var expectedPassword = Environment.GetEnvironmentVariable("VERSION_CHANGE_PASSWORD") ?? "CHANGE_ME_VERSION_PASSWORD";
                if (!string.IsNullOrEmpty(expectedPassword) && values.Password == expectedPassword)
                {
                    var nv = new SetVersion();
                    nv.ChangeVersion(values.Major, values.Minor, values.Build, values.Revision);
                    message.Code = "200";
                    message.IsOk = true;

                    message.ErrorMessage = "Application Error => Success";
                    message.Object = "Application Error =>  Success";
                    return Ok(message);
                }
                else
                {
                    // A wrong or missing password is still answered with HTTP 200; only Code "404"
                    // and IsOk false in the body signal the refusal.
                    message.Code = "404";
                    message.IsOk = false;

                    message.ErrorMessage = "Application Error => Password Incorrect";
                    message.Object = "Application Error =>  Password Incorrect";
                    return Ok(message);
                }
            }
            catch (Exception e)
            {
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
        /// <summary>
        /// POST request body: unset numeric fields bind to 0, and a missing Password stays null and
        /// so never matches.
        /// </summary>
        public class ViewModelVerson
        {
            public int Minor { get; set; }
            public int Major { get; set; }
            public int Build { get; set; }
            public int Revision { get; set; }
            public string Password { get; set; }
        }
    }
}
