/*
 * Renders the invoice page for the route's invoice reference, choosing the view by the configured
 * theme: "ORGINAL" uses the action's default view, and any other value names the view.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.ViewModels.Nornevel;

namespace LorviVan.Controllers
{

    public class InvoiceController : Controller
    {
        // GET: Invoice
        [Route("Invoice/{InvoiceRef}")]
        [HttpGet]
        public IActionResult Index(int InvoiceRef)
        {
            var config = NornevelConfiguration.GetNornevelConfiguration();
            if (config?.InvoiceTheme == "ORGINAL")
            {
                RepositoryInovice Rep = new RepositoryInovice();
                ViewModelInvoicePDF InvoicePDF = Rep.GetInvoiceInvoiceItemByInvoiceRefForPdf(InvoiceRef);
                if (InvoicePDF != null)
                    return View(InvoicePDF);
                return View();
            }
            else
            {
                RepositoryInovice Rep = new RepositoryInovice();
                ViewModelInvoicePDF InvoicePDF = Rep.GetInvoiceInvoiceItemByInvoiceRefForPdf(InvoiceRef);
                // With a null configuration the view name is null, so MVC falls back to the
                // action's default view; an unmatched reference renders with no model.
                if (InvoicePDF != null)
                    return View(config?.InvoiceTheme, InvoicePDF);
                return View();
            }
        }

    }
}
