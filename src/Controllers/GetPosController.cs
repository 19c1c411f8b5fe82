/*
 * Exposes a POST endpoint that checks the posted token, loads POS rows from RepositoryPos and
 * wraps the outcome in an ApplicationMessages envelope. Every branch, failures included, returns
 * HTTP 200, so callers must read Code and IsOk to tell success (200), empty result (801), rejected
 * token (800) and exception (804) apart.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.RPA;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers;

[Route("api/[controller]")]
[ApiController]
public class GetPosController : ControllerBase
{
    private readonly ILogger<GetPosController> _logger;

    public GetPosController(ILogger<GetPosController> logger)
    {
        _logger = logger;
    }

    [HttpPost(Name = "GetPos")]
    public async Task<IActionResult> Post([FromBody] ViewModelsToken values)
    {
        ApplicationMessages message = new ApplicationMessages();

        try
        {
            // The repository is reached only when the token passes; a rejected token returns
            // without touching the database.
            if (TokenValidation.TokenValidations(values))
            {
                RepositoryPos repositoryPos = new RepositoryPos();
                var result = await repositoryPos.GetPos();
                // A null list and an empty list are treated alike and both answer 801, with that
                // null or empty list still placed in Object.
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
                    message.Object = result;
                    message.IsOk = false;
                    message.Code = "801";
                    message.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(message);
                }
            }
            else
            {
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }
        }
        catch (Exception ex)
        {
            // When an inner exception exists, its message replaces the outer one, so a wrapped
            // database error shows its underlying text; both branches use code 804.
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
