/*
 * Handles a POST that validates the token in the body, then loads quantity and price properties
 * for an item and sale type from RepositoryItem and returns them in an ApplicationMessages
 * envelope. Unlike the fiscal-year and stock variants, only ItemRef and SaleTypeRef are passed on.
 * Every outcome goes out as HTTP 200, with the status carried in Code: 200 for rows, 202 for none,
 * 401 for a failed token and 404 for an exception.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using LorviVan.ViewModels.Ixvira;
using Microsoft.Extensions.Configuration;
using Swashbuckle.AspNetCore.Annotations;
using LorviVan.Extensions;
using static LorviVan.Repository.Nornevel.INV.RepositoryItem;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The route resolves to api/GetItemQuantityPriceProperties, because the class name carries no
    /// Controller suffix to trim.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceProperties : ControllerBase
    {

        #region [- Fields -]
        private readonly ILogger<GetItemQuantityPriceProperties> _logger;
        #endregion
        #region [- C'Tor -]
        public GetItemQuantityPriceProperties(ILogger<GetItemQuantityPriceProperties> logger)
        {
            _logger = logger;
        }
        #endregion
        #region [- Public Methods -]

        [HttpPost(Name = "GetItemQuantityPriceProperties")]
        public async Task<IActionResult> Post([FromBody] ViewModelItemToken values)
        {
            ApplicationMessages result = new();
            try
            {
                // Check If Request is Authorized Before
                if (TokenValidation.TokenValidations(values))
                {
                    // Any fiscal year or stock values in the view model are ignored here; the
                    // repository receives just the item and sale type references.
                    var objectMorabResponse = new RepositoryItem().GetItemQuantityPriceProperties(values.ItemRef, values.SaleTypeRef);

                    // Success needs at least one row; checking null before Count avoids a null
                    // dereference, and zero rows lead to Code 202 with IsOk false.
                    if (objectMorabResponse != null && objectMorabResponse.Count > 0)
                    {
                        result.Object = objectMorabResponse;
                        result.IsOk = true;
                        result.Code = "200";
                        result.ErrorMessage = "Success";
                        return Ok(result);
                    }
                    result.Object = objectMorabResponse;
                    result.IsOk = false;
                    result.Code = "202";
                    result.ErrorMessage = "Request Result Null Or Empty";
                    return Ok(result);
                }
                else
                {
                    // A rejected token puts the same message in ErrorMessage and Object and still
                    // answers with Ok, so only Code 401 and IsOk false signal the refusal.
                    result.Code = "401";
                    result.ErrorMessage = "Application Error : Token Validation Failed";
                    result.Object = "Application Error : Token Validation Failed";
                    result.IsOk = false;
                    return Ok(result);
                }

            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                {

                    result.Code = "404";
                    result.IsOk = false;
                    result.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    result.Object = "Application Error =>  " + e.InnerException.Message;
                    return Ok(result);

                }
                else
                {

                    result.Code = "404";
                    result.IsOk = false;
                    result.ErrorMessage = "Application Error =>  " + e.Message;
                    result.Object = "Application Error =>  " + e.Message;
                    return Ok(result);

                }


            }
        }
        #endregion
    }
}
