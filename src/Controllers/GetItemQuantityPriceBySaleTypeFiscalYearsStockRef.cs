/*
 * Exposes a POST endpoint that checks the token in the request body, asks RepositoryItem for
 * quantity and price rows matching an item, sale type, fiscal year and stock, and wraps the
 * outcome in an ApplicationMessages envelope. Every branch, including failures, returns HTTP 200
 * through Ok, so callers must read Code and IsOk in the body: 200 for a non-empty list, 202 for
 * null or empty, 401 for a rejected token, and 404 for any thrown exception.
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
    /// The class name has no Controller suffix, so the [controller] token resolves to the full
    /// class name, giving the path api/GetItemQuantityPriceBySaleTypeFiscalYearsStockRef.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPriceBySaleTypeFiscalYearsStockRef : ControllerBase
    {

        #region [- Fields -]
        private readonly ILogger<GetItemQuantityPriceBySaleTypeFiscalYearsStockRef> _logger;
        #endregion
        #region [- C'Tor -]
        public GetItemQuantityPriceBySaleTypeFiscalYearsStockRef(ILogger<GetItemQuantityPriceBySaleTypeFiscalYearsStockRef> logger)
        {
            _logger = logger;
        }
        #endregion
        #region [- Public Methods -]

        [HttpPost(Name = "GetItemQuantityPriceBySaleTypeFiscalYearsStockRef")]
        public async Task<IActionResult> Post([FromBody] ViewModelItemToken values)
        {
            ApplicationMessages result = new();
            try
            {
                // Check If Request is Authorized Before
                if (TokenValidation.TokenValidations(values))
                {
                    // Nullable FiscalYearsRef and StockRef fall back to 0 when absent; for
                    // example, FiscalYearsRef null and StockRef 3 reach the repository as 0 and 3.
                    // A new repository instance is created for each request.
                    var objectMorabResponse = new RepositoryItem().GetItemQuantityPriceBySaleTypeFiscalYearsStockRef(values.ItemRef, values.SaleTypeRef, values.FiscalYearsRef ?? 0, values.StockRef ?? 0);

                    // The null test runs first so Count is never read on a null result; a null or
                    // empty list falls through to the 202 branch, which still echoes that value in
                    // Object.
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
                    result.Code = "401";
                    result.ErrorMessage = "Application Error : Token Validation Failed";
                    result.Object = "Application Error : Token Validation Failed";
                    result.IsOk = false;
                    return Ok(result);
                }

            }
            catch (Exception e)
            {
                // When the exception wraps another, the inner message is reported instead, so the
                // returned text comes from the underlying failure rather than the wrapper.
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
