/*
 * Handles a POST that validates the token in the body, then asks RepositoryItem for item quantity
 * and price filtered by item, fiscal year, sale type and stock, returning the rows in an
 * ApplicationMessages envelope. The body type name is an alias declared among the usings for
 * GetSaleType, so requests bind to that view model. As in the sibling endpoints, success is Code
 * "200", an empty result goes through ApplicationResponseHandler, token failure is "800" and any
 * exception is "804", all sent as HTTP 200.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;
using GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef = LorviVan.ViewModels.Ixvira.GetSaleType;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class
        GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRefController : ControllerBase
    {
        /// <summary>
        /// The logger is typed on GetItemQuantityPrice rather than on this controller, so its log
        /// category comes from that type.
        /// </summary>
        private readonly ILogger<GetItemQuantityPrice> _logger;
        public GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRefController(ILogger<GetItemQuantityPrice> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// The response attributes only describe the endpoint for API metadata; the code still
        /// returns every outcome through Ok.
        /// </summary>
        [HttpPost(Name = "GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef values)
        {
            string _trackId = Guid.NewGuid().ToString();
            var message = new ApplicationMessages();

            try
            {
                // Validation runs on the GetSaleType body before any repository is created.
                if (TokenValidation.TokenValidations(values))
                {
                    RepositoryItem _nornevelRepo = new RepositoryItem();
                    // The four filters are passed positionally as item, fiscal year, sale type,
                    // stock; swapping any of them would silently query with the wrong filter.
                    var response = await _nornevelRepo.GetItemQuantityPriceByGroupingCodeFiscalYearStockRefSaleTypeRef(values.ItemRef, values.FiscalYearsRef, values.SaleTypeRef, values.StockRef);

                    #region Succes
                    // An empty result is reported as not found; a null result would throw in Any
                    // and be caught as 804.
                    if (response.Any())
                    {
                        message.Object = response;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    #endregion

                    #region Error
                    string errorMessage = "Application Error : Item Not Found";
                    // The label given to the handler is "GetItemQuantityPriceByItemRef", not this
                    // endpoint's route name, so not-found responses from here carry that label.
                    ApplicationMessages result = new ApplicationResponseHandler().ResponseHandler(errorMessage, JsonConvert.SerializeObject(values), "GetItemQuantityPriceByItemRef", _trackId);
                    return Ok(result);
                    #endregion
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
                // One level of unwrapping: the inner exception's message is used when present,
                // otherwise the outer message.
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
