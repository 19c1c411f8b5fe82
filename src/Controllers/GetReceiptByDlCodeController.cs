/*
 * Exposes a POST endpoint that returns the receipt records matching one DlCode. The request body
 * is checked by TokenValidation first, and only a passing request reaches RepositoryReceipt. Every
 * outcome, including a thrown exception, goes back as HTTP 200 with an ApplicationMessages
 * envelope, so callers must read its Code and IsOk fields rather than the HTTP status. The
 * envelope Code is "200" for a non-empty list, "202" for a null or empty one, "401" for a failed
 * token check and "404" for any exception.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.RPA;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route resolves to api/GetReceiptByDlCode, taken from the class name without its
    /// Controller suffix.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController] 
  public class GetReceiptByDlCodeController : ControllerBase
    {
        /// <summary>
        /// Supplied by the dependency injection container through the constructor.
        /// </summary>
        private readonly ILogger<GetReceiptByDlCodeController> _logger;

        public GetReceiptByDlCodeController(ILogger<GetReceiptByDlCodeController> logger)
        {
            _logger = logger;
        }




        /// <summary>
        ///  دریافت اطلاعات سند دریافت
        ///  <br />
        /// PostMan  JSon Example
        /// <br />{
        /// <br />"DlCode": 1020000007,
        ///  <br />  "UserName": "YOUR_USERNAME",
        ///  <br />  "Password": "YOUR_PASSWORD",
        ///  <br />  "Token" :"YOUR_TOKEN"
        /// <br /> }  
        /// </summary>
        /// <param name="values"> app token request</param>
        /// <returns></returns>
        [HttpPost(Name = "GetReceiptByDlCode")]
        public async Task<IActionResult> Post([FromBody] GetReceiptByDlCode values)
        { 
            // A new envelope is built for each request, and each branch below fills it before
            // returning.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The token check runs before any repository work, so a rejected request never
                // touches receipt data.
                bool TokenValid = TokenValidation.TokenValidations(values);
                if (TokenValid)
                {
                    // The repository is created per request with new, not injected.
                    var Receiptdata = new RepositoryReceipt();
                    var result = await Receiptdata.GetReceiptByDlCode(values.DlCode);
                    // Null is tested first so that Count is read only on a real collection.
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
                        // Object still carries result, so the client sees null or an empty list
                        // alongside Code "202".
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                }
                else
                {
                    // A token failure is still sent with HTTP 200; the "401" exists only inside
                    // the envelope.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when one exists, so an exception that
                // wraps another reports only the wrapped message.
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
