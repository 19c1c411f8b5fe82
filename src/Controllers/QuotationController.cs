/*
 * Renders the quotation page for the route's quotation reference, picking the view by the
 * configured quotation theme: "ORGINAL" uses the action's default view, and any other value names
 * the view.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ViewModels.Nornevel;

namespace LorviVan.Controllers
{

    [ApiExplorerSettings(IgnoreApi = true)]
    public class QuotationController : Controller
    {
        // GET: Quotation
        [Route("Quotation/{QuotationRef}")]
        [HttpGet]
        public async Task<IActionResult> Index(int QuotationRef)
        {
            var config = NornevelConfiguration.GetNornevelConfiguration();
            ; if (config?.QuotationTheme == "ORGINAL")
            {
                RepositoryQuotation Rep = new RepositoryQuotation();
                ViewModelQuotationPDF QuotationPDF = Rep.GetQuotationQuotationItemByQuotationRefPDF(QuotationRef);
                if (QuotationPDF != null)
                    return View(QuotationPDF);

                return View();
            }
            else
            {
                RepositoryQuotation Rep = new RepositoryQuotation();
                ViewModelQuotationPDF QuotationPDF = Rep.GetQuotationQuotationItemByQuotationRefPDF(QuotationRef);
                if (QuotationPDF != null)
                    return View(config?.QuotationTheme, QuotationPDF);

                // When no quotation matches the reference, the view renders without a model.
                return View();
            }
        }

    }
}
