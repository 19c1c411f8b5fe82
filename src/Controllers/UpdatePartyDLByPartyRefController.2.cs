/*
 * Exposes a POST endpoint that checks the token carried in a party payload and, when the check
 * passes, has the party repository update the party matched by its reference. Every outcome,
 * whether success, a failed token check or a thrown exception, goes back through Ok, so the HTTP
 * status stays 200 and callers must read IsOk and Code in the ApplicationMessages body.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    [NonController]
    public class UpdatePartyDLByPartyRefController : ControllerBase
    {


        private readonly ILogger<UpdatePartyDLByPartyRefController> _logger;

        public UpdatePartyDLByPartyRefController(ILogger<UpdatePartyDLByPartyRefController> logger)
        {
            _logger = logger;
        }




        [HttpPost(Name = "UpdatePartyDLByPartyRef")]

        public async Task<IActionResult> Post([FromBody] ViewModelMainParty values)
        {
            ApplicationMessages response = new ApplicationMessages();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryParty insert = new RepositoryParty();
                    // The update is awaited before the success fields are set, so an exception
                    // from the repository reaches the catch block and no success body is sent.
                    await insert.UpdatePartyByPartyRef(values);
                    response.Object = "Success";
                    response.IsOk = true;
                    response.Code = "200";
                    response.ErrorMessage = "Success";
                    return Ok(response);
                }
                else
                {
                    // A failed token check is reported only by Code "401" and IsOk false inside
                    // the body, and the repository is never touched.
                    response.Code = "401";
                    response.ErrorMessage = "Application Error : Token Validation Failed";
                    response.Object = "Application Error : Token Validation Failed";
                    response.IsOk = false;
                    return Ok(response);

                }

            }
            catch (Exception exp)
            {
                // When the exception wraps another, the inner message is reported instead of the
                // outer one. Both branches use Code "404" whatever the exception type.
                if (exp.InnerException != null)
                {
                    response.Code = "404";
                    response.IsOk = false;
                    response.ErrorMessage = "Application Error => " + exp.InnerException.Message;
                    response.Object = "Application Error =>  " + exp.InnerException.Message;
                    return Ok(response);

                }
                else
                {
                    response.Code = "404";
                    response.IsOk = false;
                    response.ErrorMessage = "Application Error =>  " + exp.Message;
                    response.Object = "Application Error =>  " + exp.Message;
                    return Ok(response);
                }
            }

        }




    }
}
