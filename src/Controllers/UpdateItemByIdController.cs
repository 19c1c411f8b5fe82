/*
 * Handles POST api/UpdateItemById: the incoming ViewModelUpdateItem must pass TokenValidation
 * before RepositoryItem.UpdateItemItemStockSummeryPriceNoteItem runs. The repository result goes
 * to ApplicationResponseHandler, which builds the reply. Every path returns through Ok, so the
 * HTTP status is 200 even on failure. Callers must read IsOk and Code in the ApplicationMessages
 * body: 401 for a rejected token, 804 for any exception.
 */
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ResponeHandler;
using Newtonsoft.Json;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdateItemByIdController : ControllerBase
    {
            private readonly ILogger<UpdateItemByIdController> _logger;
            /// <summary>
            /// Post logs only through this writer: _CallMethod_ records each incoming request, and
            /// _Logger_ records each failure text.
            /// </summary>
            private readonly LogWriter _log;

            public UpdateItemByIdController(ILogger<UpdateItemByIdController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [HttpPost(Name = "UpdateItemById")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModelUpdateItem values)
        {

            // A fresh id for every call, handed to ResponseHandler together with the serialized
            // request and the operation name.
            string requestId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            // Logged before validation, so rejected and failing requests also leave their body in
            // the log.
            _log._CallMethod_("UpdateItemById | " + JsonConvert.SerializeObject(values));

            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    // A new repository for each request, so the controller keeps no repository
                    // state between calls.
                    RepositoryItem repository = new RepositoryItem();
                    var ResultRepository = repository.UpdateItemItemStockSummeryPriceNoteItem(values);
                    // The request is serialized a second time here, because ResponseHandler takes
                    // the JSON text, not the model.
                    ApplicationMessages OutPutMessage = new ApplicationResponseHandler().ResponseHandler(ResultRepository, JsonConvert.SerializeObject(values), "UpdateItemById", requestId);
                    return Ok(OutPutMessage);
                }
                else
                {
                    // A failed token becomes code 401 in the body, while the HTTP status stays
                    // 200.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdateItemById | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // When an inner exception exists, only its message is reported and the outer
                // message is dropped. For example, a wrapper exception around a database error
                // yields the database text.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdateItemById | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // With no inner exception, the exception's own message is used; both branches
                    // report code 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdateItemById | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
