/*
 * Serves a POST endpoint that checks the request body's token, then returns the grouping list from
 * a repository inside an ApplicationMessages envelope. The outcome is carried in the envelope's
 * Code, IsOk and ErrorMessage fields, while the HTTP status is 200 on every path, since each
 * branch ends in Ok.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.Repository;
using System;
using System.Threading.Tasks;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    public class GetGroupingController : ControllerBase
    {
        private readonly ILogger<GetGroupingController> _logger;

        public GetGroupingController(ILogger<GetGroupingController> logger)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetGrouping")]
        public async Task<IActionResult> Post([FromBody] ViewModelGrouping values)
        {
            // One envelope is filled by whichever branch runs, so each branch sets its own Code,
            // IsOk, ErrorMessage and Object.
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // The repository is only created and queried once this check returns true; a false
                // result skips all data access.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryGrouping db = new RepositoryGrouping();

                    var result = await db.GetGrouping();


                    // The null test comes first so Count is never read on a null result; a null
                    // list and a zero-count list both fall to the 202 branch.
                    if ((result != null) && ((result.Count > 0)))
                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // Object receives result as it is, so callers may see null or an empty
                        // list here.
                        message.Object = result;
                        message.IsOk = false;
                        message.Code = "202";
                        message.ErrorMessage = "Request Result Null Or Empty";
                        return Ok(message);
                    }
                    


                }
                else
                {
                    message.Code = "401";
                    message.ErrorMessage = "Application Error : Token Validation Failed";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // When a wrapped exception exists its message is reported instead of the outer
                // one; either way the text goes back in both ErrorMessage and Object with code
                // "404".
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
