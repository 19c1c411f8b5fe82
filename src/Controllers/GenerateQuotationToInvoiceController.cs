/*
 * Converts a quotation into an invoice by building the invoice view model by hand instead of
 * through a mapper. After a token check it requires QuotationId and loads the quotation with its
 * items. It copies the header fields with fallbacks for missing values, copies each quotation item
 * into an invoice item, and sends the result to GenerateInvoiceByQuotationId. The fallback creator
 * comes from the Nornevel configuration, which is read on every authorised request. Every branch
 * returns HTTP 200. Code "800" marks a failed token or a missing quotation, code "804" marks an
 * exception, and the remaining failures and the final result go through ApplicationResponseHandler
 * with a per-request tracking id.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

// For more information on enabling Web API for empty projects, visit https://go.microsoft.com/fwlink/?LinkID=397860

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GenerateQuotationToInvoiceController : ControllerBase
    {
        private readonly ILogger<GenerateQuotationToInvoiceController> _logger;

        public GenerateQuotationToInvoiceController(ILogger<GenerateQuotationToInvoiceController> logger)
        {
            _logger = logger;
        }
        // POST api/<controller>
        [HttpPost(Name = "GenerateQuotationToInvoice")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(Extensions.ApplicationMessages))]

        public async Task<IActionResult> Post([FromBody] GenerateQuotationToInvoice values)
        {
            // Generate a tracking ID
            var _trackId = Guid.NewGuid().ToString();

            // Declared before the try block so both the not-found and token branches and the catch
            // block can fill it.
            Extensions.ApplicationMessages message = new Extensions.ApplicationMessages();
            try
            {
                // All of the work below runs only when this check returns true; otherwise the else
                // branch answers with code "800".
                bool tokenValidation = Repository.TokenValidation.TokenValidations(values);
                if (tokenValidation)
                {
                    // Two log entries are written per authorised request: a warning through the
                    // injected logger and a separate entry through Extensions.Logs.
                    _logger.LogWarning("GenerateQuotationToInvoice");

                    Extensions.Logs.Logger("GenerateQuotationToInvoiceByQuotationId");
                    Repository.Nornevel.SLS.RepositoryQuotation repositoryQuotation = new Repository.Nornevel.SLS.RepositoryQuotation();

                    //بدست اوردن تنظیمات فایل کانفیگ
                    var config = Extensions.NornevelConfiguration.GetNornevelConfiguration();
                    // A missing QuotationId is reported through the response handler with the
                    // tracking id, but still as HTTP 200.
                    if (values.QuotationId == null)
                    {
                        var result = "Application Error : QuotationId Required";

                        Extensions.ApplicationMessages failureMessage = new ApplicationResponseHandler().ResponseHandler(result, JsonConvert.SerializeObject(values), "GenerateQuotationToInvoice", _trackId);
                        return Ok(failureMessage);

                    }

                    // Uses the ForInvoice lookup by id, a different repository method from the
                    // ones the ByQuotationId and ByQuotationNumber endpoints call.
                    var quotations =await repositoryQuotation.GetQuotationQuotationItemByQuotationRefForInvoice(values.QuotationId);
                    if (quotations != null)
                    {
                        // Inside this branch quotations is non-null, so the ?. operators never
                        // short-circuit. The ?? fallbacks apply only to null fields: a null Tax
                        // becomes 0, and a null FiscalYearRef becomes 1.
                        var vmdlMainInvoice = new ViewModelMainInvoice
                        {
                            Number = quotations?.Number
                        };
                        vmdlMainInvoice.Tax = quotations?.Tax ?? 0;
                        vmdlMainInvoice.CustomerPartyRef = quotations?.CustomerPartyRef ?? 0;
                        vmdlMainInvoice.Addition = quotations?.Addition ?? 0;
                        // Date.Date keeps only the calendar day. A quotation dated at 14:30 yields
                        // an invoice dated at midnight of the same day.
                        vmdlMainInvoice.Date = quotations?.Date.Date;
                        // A fixed Persian description saying the invoice was produced from the
                        // quotation by the web service. It replaces any description the quotation
                        // had.
                        vmdlMainInvoice.Description = "این پیش فاکتور توسط وب سرویس تبدیل به فاکتور شده است";
                        vmdlMainInvoice.Discount =quotations?.Discount ?? 0;
                        vmdlMainInvoice.Duty = quotations?.Duty ?? 0;
                        vmdlMainInvoice.CustomerRealName = quotations?.CustomerRealName ?? "";
                        vmdlMainInvoice.NetPrice = quotations?.NetPrice ?? 0;
                        vmdlMainInvoice.FiscalYearsRef = quotations?.FiscalYearRef ?? 1;
                        vmdlMainInvoice.PartyAddressRef = quotations?.PartyAddressRef ?? 0;
                        vmdlMainInvoice.Price = quotations?.Price ?? 0;
                        vmdlMainInvoice.QuotationRef = values.QuotationId;
                        vmdlMainInvoice.SaleTypeRef = quotations?.SaleTypeRef ?? 0;
                        // Rate is always 1, whatever the quotation holds.
                        vmdlMainInvoice.Rate = 1;
                        // When the quotation has no creator, DefaultUserRef from the configuration
                        // read above is used.
                        vmdlMainInvoice.Creator = quotations?.Creator ?? config.DefaultUserRef;
                        //Adding Quotation Items
                        var listInvoiceItems = new List<ViewModelInvoiceItem>();

                        // An empty item list stops the conversion, so no invoice is generated
                        // without items. A null QuotationItem collection would throw on Count and
                        // be reported by the catch.
                        if (quotations != null && quotations.QuotationItem.Count > 0)
                        {
                            foreach (var quotationItem in quotations.QuotationItem)
                            {
                                // Each quotation item maps one-to-one into an invoice item. Only
                                // NetPrice gets a fallback (0 when null), and a missing StockRef
                                // stays null.
                                var viewModelInvoiceItem = new ViewModelInvoiceItem()
                                {
                                    Addition =quotationItem.Addition,
                                    Description = quotationItem.Description,
                                    Discount = quotationItem.Discount,
                                    Duty = quotationItem.Duty,
                                    Fee = quotationItem.Fee,
                                    ItemRef = quotationItem.ItemRef,
                                    NetPrice = quotationItem.NetPrice ?? 0,
                                    Price =quotationItem.Price,
                                    Quantity = quotationItem.Quantity,
                                    StockRef =quotationItem.StockRef ?? null,
                                    Tax =quotationItem.Tax
                                };
                                listInvoiceItems.Add(viewModelInvoiceItem);
                            }
                        }
                        else
                        {
                            var result = "Application Error : Cant Find Quotation Items";

                            Extensions.ApplicationMessages failureMessage = new ApplicationResponseHandler().ResponseHandler(result, JsonConvert.SerializeObject(values), "GenerateQuotationToInvoice", _trackId);
                            return Ok(failureMessage);
                        }

                        // Attached only after every item is copied. A quotation with three items
                        // yields an invoice with three items in the same order.
                        vmdlMainInvoice.InvoiceItem = listInvoiceItems;
                        //end Adding quotation Items
                        Repository.Nornevel.SLS.RepositoryInovice repositoryInovice = new Repository.Nornevel.SLS.RepositoryInovice();
                       // The invoice repository is created only here, after all checks have
                       // passed. Its string result is passed to the response handler as-is.
                       var invoiceResult =await repositoryInovice.GenerateInvoiceByQuotationId(vmdlMainInvoice);
                        Extensions.ApplicationMessages messaget = new ApplicationResponseHandler().ResponseHandler(invoiceResult, JsonConvert.SerializeObject(values), "GenerateQuotationToInvoice", _trackId);
                        return Ok(messaget);
                    }
                    else
                    {
                        // A missing quotation uses code "800", the same code as a token failure,
                        // so only the Object and ErrorMessage texts tell the two apart.
                        message.Code = "800";
                        message.ErrorMessage = "پیش فاکتور مورد نظر یافت نشد";
                        message.Object = "Application Error : Cant Found Quotation Failed";
                        message.IsOk = false;
                        return Ok(message);
                    }




                }
                else
                {
                    // A token failure is also answered with HTTP 200, code "800" and a Persian
                    // ErrorMessage.
                    message.Code = "800";
                    message.ErrorMessage="توکن ورودی مورد تایید نمی باشد";
                    message.Object="Application Error : Token Validation Failed";
                    message.IsOk=false;
                    return Ok(message);
                }



            }
            catch (Exception ex)
            {
                // Exceptions are reported with code "804" but still as HTTP 200. The inner
                // exception's message is preferred when present.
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
