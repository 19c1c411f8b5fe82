/*
 * Serves a POST endpoint that, after a token check, returns quotation items for the QuotationRef
 * in the body, read through
 * RepositoryQuotation.GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId. A missing
 * QuotationRef is rejected before any query. That case and a null result are both turned into
 * error envelopes by ApplicationResponseHandler with a per-request track id. All responses use
 * HTTP 200; the envelope's Code is 200 on success, 800 for a rejected token and 804 for
 * exceptions.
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




    public class GetQuotationQuotationItemByQuotationRefController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByQuotationRefController> _logger;
        public GetQuotationQuotationItemByQuotationRefController(ILogger<GetQuotationQuotationItemByQuotationRefController> logger)
        {
            _logger = logger;
        }



        [HttpPost(Name = "GetQuotationQuotationItemByQuotationRef")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetQuotationQuotationItemByQuotationRef values)
        {
            // The track id ties this request to any ResponseHandler error it produces; the
            // success, token and exception paths do not use it.
            string _trackId = Guid.NewGuid().ToString();

            ApplicationMessages message = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // QuotationRef is nullable, and only a missing value is rejected, so zero or
                    // negative refs reach the repository.
                    if (values.QuotationRef.HasValue)
                    {
                        RepositoryQuotation _Repository = new RepositoryQuotation();
                        // The nullable value is passed as is; at this point it is known to have a
                        // value.
                        var result = await _Repository.GetQuotationQuotationItemByQuotationRefForInvoiceByQuotationId(values.QuotationRef);
                        // Only a null result counts as not found; an empty result still returns
                        // 200 with IsOk true.
                        if (result != null)
                        {
                            message.Object = result;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);


                        }
                        else
                        {
                            string _processresulterror = "Application Error : QuotationRef Not Found";
                            // The request body is serialised to JSON and handed to the handler
                            // with the action name and track id, and the handler's envelope is
                            // returned unchanged.
                            ApplicationMessages errorapplication = new ApplicationResponseHandler().ResponseHandler(_processresulterror, Newtonsoft.Json.JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByQuotationRef", _trackId);
                            return Ok(errorapplication);
                        }

                    }
                    else
                    {
                        string _processresulterror = "Application Error : Please Enter QuotationRef";
                        ApplicationMessages errorapplication = new ApplicationResponseHandler().ResponseHandler(_processresulterror, Newtonsoft.Json.JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByQuotationRef", _trackId);
                        return Ok(errorapplication);
                    }



                }
                else
                {
                    // Token failure uses code 800, with a Persian ErrorMessage and English text in
                    // Object.
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {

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
