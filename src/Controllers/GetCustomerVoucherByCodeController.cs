/*
 * Serves a POST that validates the token in a GetCustomerVoucherByCode body and then calls
 * RepositoryVoucher.GetCustomerVoucherByCode synchronously with the body's Code value. The
 * returned list goes into an ApplicationMessages envelope. A non-null list with at least one item
 * yields IsOk true and "200". A null or empty list yields "202", token rejection yields "800", and
 * any exception yields "804". Every branch returns through Ok, so the HTTP status is 200 and the
 * outcome is read from Code and IsOk.
 */
using Microsoft.AspNetCore.Mvc;

using Newtonsoft.Json.Linq;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using System.Net.Mail;
using System.Net.Mime;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.Extensions.Logging;
using static Microsoft.AspNetCore.Http.StatusCodes;
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.Repository;
using LorviVan.ViewModels.Nornevel;
using LorviVan.Repository.Nornevel.ACC;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route becomes api/GetCustomerVoucherByCode; [ApiController] rejects unbindable bodies
    /// with a 400 that bypasses the envelope below.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetCustomerVoucherByCodeController : ControllerBase
    {

        private readonly ILogger<GetCustomerVoucherByCodeController> _logger;

        public GetCustomerVoucherByCodeController(ILogger<GetCustomerVoucherByCodeController> logger)
        {
            _logger = logger;
        }
        /// <summary>
        /// These attributes only describe the 200 response and the ApplicationMessages error type
        /// for API documentation; they do not change what the action returns.
        /// </summary>
        [ProducesResponseType(Status200OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        [HttpPost(Name = "GetCustomerVoucherByCode")]
        public IActionResult Post([FromBody] GetCustomerVoucherByCode values)
        {
            var tran_id = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The body object passed for token validation is the same one whose Code is passed
                // to the repository, so a single request carries both the token and the lookup
                // key.
                if (TokenValidation.TokenValidations(values))
                {

                    RepositoryVoucher repositoryVoucher = new();

                    // The call is synchronous, so the request thread waits for the repository; any
                    // exception it throws is caught below and reported as "804".
                    var result = repositoryVoucher.GetCustomerVoucherByCode(values.Code);

                    // && ensures Count is read only when result is not null, so a null result
                    // reaches the "202" branch without throwing.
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
                        // A null or empty result still goes into Object, so "202" can come with
                        // null or [].
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                }
                else
                {
                    message.Code = "800";
                    // ErrorMessage receives Persian text and Object the English text.
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when one exists; both branches set
                // "804".
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);

                }
                else
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    return Ok(message);
                }

            }



        }

    }

}
