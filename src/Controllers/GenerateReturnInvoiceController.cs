/*
 * Handles a POST that checks the token inside a ViewModelMainInvoice body and, when it passes,
 * hands that same model to RepositoryInovice.GenerateReturnInvoice. The repository's result is
 * copied field by field into an ApplicationMessages envelope. A failed token check and any thrown
 * exception are also turned into envelopes. Every path returns through Ok, so the HTTP status is
 * 200 and callers must read Code and IsOk to learn the outcome.
 */
using Microsoft.AspNetCore.Mvc;
using static System.Net.Mime.MediaTypeNames;
using Microsoft.AspNetCore.Http;
using Microsoft.OpenApi.Any;
using Microsoft.Extensions.Logging;
using System.Net.Mail;
using Newtonsoft.Json.Linq;
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Repository.Nornevel;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.SLS;

namespace LorviVan.Controllers
{
    /// <summary>
    /// With [ApiController], a body that cannot be bound to the model is rejected with a 400 before
    /// Post runs, so such requests never receive the ApplicationMessages envelope.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateReturnInvoiceController : ControllerBase
    {

        private readonly ILogger<GenerateReturnInvoiceController> _logger;

        public GenerateReturnInvoiceController(ILogger<GenerateReturnInvoiceController> logger)
        {
            _logger = logger;
        }
        [HttpPost(Name = "GenerateReturnInvoice")]
        public IActionResult Post([FromBody] ViewModelMainInvoice values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The model that carries the token is the same object passed to the repository, so
                // token fields and invoice data travel together.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryInovice repository_return_invoice = new RepositoryInovice();
                    var post_data = repository_return_invoice.GenerateReturnInvoice(values);
                    // Copying each field, instead of returning post_data itself, keeps the
                    // response in the ApplicationMessages shape whatever type the repository
                    // returns.
                    message.Object = post_data.Object;
                    message.IsOk = post_data.IsOk;
                    message.Code = post_data.Code;
                    message.ErrorMessage = post_data.ErrorMessage;
                    return Ok(message);

                }
                else
                {
                    // The "401" lives only in the body; the HTTP status stays 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : " + "Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }


            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred when present, and both branches
                // report code "404".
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
