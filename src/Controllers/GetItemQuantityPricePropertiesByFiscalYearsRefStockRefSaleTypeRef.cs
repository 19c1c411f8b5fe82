/*
 * Serves a POST that, once the body's token passes validation, fetches quantity, price and
 * property rows for an item filtered by sale type, fiscal year and stock, and returns them wrapped
 * in ApplicationMessages. The request flows from the view model through TokenValidation to a fresh
 * RepositoryItem, and the response's Code and IsOk fields, not the HTTP status, report the
 * outcome.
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
    [Route("api/[controller]")]
    [ApiController]
    public class GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef : ControllerBase
    {

        #region [- Fields -]
        private readonly ILogger<GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef> _logger;
        #endregion
        #region [- C'Tor -]
        public GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef(ILogger<GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef> logger)
        {
            _logger = logger;
        }
        #endregion
        #region [- Public Methods -]

        /// <summary>
        /// ProducesResponseType and ProducesErrorResponseType only describe responses for API
        /// documentation; the body returns Ok in every branch, errors included.
        /// </summary>
        [HttpPost(Name = "GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] ViewModelItemToken values)
        {
            ApplicationMessages result = new();
            try
            {
                // Check If Request is Authorized Before
                if (TokenValidation.TokenValidations(values))
                {
                    // A missing FiscalYearsRef or StockRef is sent as 0, so a body with
                    // FiscalYearsRef 7 and no StockRef passes 7 and 0.
                    var objectMorabResponse = new RepositoryItem().GetItemQuantityPricePropertiesByFiscalYearsRefStockRefSaleTypeRef(values.ItemRef, values.SaleTypeRef, values.FiscalYearsRef ?? 0, values.StockRef ?? 0);

                    // Only a non-null list with at least one entry counts as success (Code 200,
                    // IsOk true); otherwise the response carries Code 202 and whatever null or
                    // empty value came back.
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
                // Any exception, whether from token validation or the repository, ends here with
                // Code 404; a wrapped inner exception's message is preferred over the outer one.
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
