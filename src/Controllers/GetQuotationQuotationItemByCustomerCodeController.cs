/*
 * Serves a POST endpoint that, after a token check, returns quotation items for the CustomerCode
 * in the body via RepositoryQuotation. Unlike the Closed, CustomerRef and FiscalYearRef
 * controllers, it rejects a missing code before querying and routes its input and not-found errors
 * through ApplicationResponseHandler with a per-request track id. It uses code 800 for a failed
 * token and 804 for exceptions. Every response, success or failure, is sent with HTTP 200 and an
 * ApplicationMessages body.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks.Dataflow;

namespace LorviVan.Controllers
{

    [Route("api/[controller]")]
    [ApiController]

    public class GetQuotationQuotationItemByCustomerCodeController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByCustomerCodeController> _logger;
        public GetQuotationQuotationItemByCustomerCodeController(ILogger<GetQuotationQuotationItemByCustomerCodeController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetQuotationQuotationItemByCustomerCode")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetQuotationQuotationItemByCustomerCode values)
        {
            // A new GUID for each request identifies this call in the ResponseHandler errors; the
            // success, token and exception paths do not use it.
            string _trackId = Guid.NewGuid().ToString();

            ApplicationMessages message = new ApplicationMessages();

            try
            {

                if (TokenValidation.TokenValidations(values))
                {
                    // Only null is rejected here; an empty or blank string is passed on to the
                    // repository.
                    if (values.CustomerCode != null)
                    {
                        RepositoryQuotation _Repository = new RepositoryQuotation();
                        var result = await _Repository.GetQuotationQuotationItemByCustomerCode(values.CustomerCode);
                        // Any() is called without a null check, so a null result would throw
                        // ArgumentNullException and end in the catch with code 804.
                        if (result.Any())
                        {


                            message.Object = result;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);


                        }
                        else
                        {
                            string _processresulterror = "Application Error : Party Not Found";
                            // The handler receives the error text, the request serialised to JSON,
                            // the action name and the track id, and the envelope it returns is
                            // sent as is.
                            ApplicationMessages errorapplication = new ApplicationResponseHandler().ResponseHandler(_processresulterror, Newtonsoft.Json.JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByCustomerCode", _trackId);
                            return Ok(errorapplication);
                        }

                    }
                    else
                    {
                        string _processresulterror = "Application Error : Please Enter PartyCode";
                        ApplicationMessages errorapplication = new ApplicationResponseHandler().ResponseHandler(_processresulterror, Newtonsoft.Json.JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByCustomerCode", _trackId);
                        return Ok(errorapplication);
                    }



                }
                else
                {
                    // The failed-token case uses code 800, with a Persian user-facing ErrorMessage
                    // and the English text in Object.
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {

                // Prefers the inner exception's message when present; both branches return code
                // 804 rather than the 404 used by GetQuotationController and the Closed,
                // CustomerRef and FiscalYearRef controllers.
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
