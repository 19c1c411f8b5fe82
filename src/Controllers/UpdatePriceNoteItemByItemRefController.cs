/*
 * Handles POST api/UpdatePriceNoteItemByItemRef. Once TokenValidation accepts the
 * ViewModelPriceNoteItemNew body, it awaits RepositoryItem.RepositoryUpdatePriceNoteItem with four
 * of the body's fields. The returned value is placed in Object of a success message the controller
 * builds itself, with no ApplicationResponseHandler. Every branch returns HTTP 200 through Ok,
 * with Code 200 for success, 401 for a rejected token and 804 for an exception.
 */
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;
using Microsoft.AspNetCore.Authorization;
using LorviVan.ViewModels;
using System.Net;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using Newtonsoft.Json;


namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class UpdatePriceNoteItemByItemRefController : ControllerBase
    {
            private readonly ILogger<UpdatePriceNoteItemByItemRefController> _logger;
            /// <summary>
            /// _CallMethod_ records each request on entry and _Logger_ records each failure.
            /// </summary>
            private readonly LogWriter _log;

            public UpdatePriceNoteItemByItemRefController(ILogger<UpdatePriceNoteItemByItemRefController> logger,LogWriter log)
            {
                _logger = logger;
                _log = log;
            }

        [HttpPost(Name = "UpdatePriceNoteItemByItemRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelPriceNoteItemNew values)
        {
            ApplicationMessages message = new ApplicationMessages();

            // The full request is logged before the token is checked.
            _log._CallMethod_("UpdatePriceNoteItemByItemRef | " + JsonConvert.SerializeObject(values));


            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryItem repository = new RepositoryItem();
                    
                    // Only ItemRef, SaleTypeRef, UnitRef and Fee reach the repository, in that
                    // order; other body fields are not passed.
                    var ResultRepository = await repository.RepositoryUpdatePriceNoteItem(values.ItemRef, values.SaleTypeRef, values.UnitRef, values.Fee);
                    // The repository's return value is sent back unchanged, and IsOk is set true
                    // whatever that value is. Only an exception leads to a failure reply.
                    message.Object = ResultRepository;
                    message.IsOk = true;
                    // HttpStatusCode.OK cast to int is 200, so Code becomes "200".
                    message.Code = ((int)HttpStatusCode.OK).ToString();
                    message.ErrorMessage = "Success";
                    return Ok(message);

                }
                else
                {
                    // Token rejection is reported as code 401 inside a 200 response.
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    _log._Logger_("UpdatePriceNoteItemByItemRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // When an inner exception exists, its message is the one reported; the outer
                // message is lost.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    _log._Logger_("UpdatePriceNoteItemByItemRef | " + message.ErrorMessage);
                    return Ok(message);
                }
                else
                {
                    // Otherwise the exception's own message fills both fields, under the same code
                    // 804.
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error =>  " + ex.Message;
                    message.Object = "Application Error =>  " + ex.Message;
                    _log._Logger_("UpdatePriceNoteItemByItemRef | " + message.ErrorMessage);
                    return Ok(message);
                }
            }
        }
    }
}
