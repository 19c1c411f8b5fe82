/*
 * Turns a stored invoice's web page into a landscape A4 PDF and returns a web address for the
 * file. The POST handler first builds the page URL and a unique file name. It then rejects a
 * missing InvoiceRef or a failed token check and confirms that the invoice row exists through
 * Dapper. Next it drives a headless browser to load the page, force right-to-left layout and wait
 * for fonts and network activity before writing the PDF under wwwroot/PDF. Every outcome comes
 * back as HTTP 200 with an ApplicationMessages body whose Code and IsOk fields carry the real
 * result.
 */
using Dapper;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PuppeteerSharp;
using PuppeteerSharp.Media;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using Swashbuckle.AspNetCore.Annotations;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace LorviVan.Controllers
{
    /// <summary>
    /// The [controller] token takes the class name without its Controller suffix, so the route is
    /// api/GetInvoiceInvoiceItemByInvoiceRefPDF.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class GetInvoiceInvoiceItemByInvoiceRefPDFController : ControllerBase
    {
        private readonly ILogger<GetInvoiceInvoiceItemByInvoiceRefPDFController> _logger;
        /// <summary>
        /// Each controller instance builds its own connection from the static string; the
        /// connection is passed to Dapper closed, and Dapper opens and closes it around each query.
        /// </summary>
        private SqlConnection sql = new SqlConnection(__connectionstring);
        /// <summary>
        /// Static initialisers run before any instance is constructed, so this string is already
        /// set when the instance field above is initialised.
        /// </summary>
        private static string __connectionstring = Connection.SepiNornevel();

        public GetInvoiceInvoiceItemByInvoiceRefPDFController(
            ILogger<GetInvoiceInvoiceItemByInvoiceRefPDFController> logger,
            Microsoft.Extensions.Configuration.IConfiguration configuration)
        {
            _logger = logger;
        }

        [HttpPost(Name = "GetInvoiceInvoiceItemByInvoiceRefPDF")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetInvoiceInvoiceItemByInvoiceRefPDF values)
        {
            // This per-request id is passed to ApplicationResponseHandler so the error messages of
            // one call can be correlated.
            string nid = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();

            try
            {
                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration nornevel =
                    NornevelConfiguration.GetNornevelConfiguration();

                string ipWeb = nornevel.IPWebServer ?? "127.0.0.1";
                string ipLocal = nornevel.IPLocal ?? "127.0.0.1";

                string url = $"{ipLocal}/Invoice/{values.InvoiceRef}";
                // The name is a UTC timestamp down to milliseconds, a dash, then 16 random bytes
                // as 32 uppercase hex characters, so simultaneous requests do not overwrite each
                // other's files.
                string fileName = $"{DateTime.UtcNow:yyyyMMdd-HHmmssfff}-{Convert.ToHexString(RandomNumberGenerator.GetBytes(16))}.pdf";

                if (values.InvoiceRef == null)
                {
                    string str = "Application Error : InvoiceRef Required";
                    ApplicationMessages msg = new ApplicationResponseHandler()
                        .ResponseHandler(str, JsonConvert.SerializeObject(values), "GetInvoiceInvoiceItemByInvoiceRefPDF", nid);
                    return Ok(msg);
                }

                // A rejected token is reported with code 800 and a Persian user-facing message.
                if (!Repository.TokenValidation.TokenValidations(values))
                {
                    message.Code = "800";
                    message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

                // بررسی وجود Invoice
                int? totalAmount = sql.QueryFirstOrDefault<int?>(
                    "SELECT InvoiceId FROM SLS.Invoice WHERE InvoiceId = @Ref",
                    new { Ref = values.InvoiceRef });

                // QueryFirstOrDefault into int? yields null when no row matches; the value read is
                // the InvoiceId itself, used only as an existence check.
                if (totalAmount == null)
                {
                    string str = "Application Error : Cant Find Invoice Ref";
                    ApplicationMessages msg = new ApplicationResponseHandler()
                        .ResponseHandler(str, JsonConvert.SerializeObject(values), "GetInvoiceInvoiceItemByInvoiceRefPDF", nid);
                    return Ok(msg);
                }

                // تولید PDF
                try
                {
                    // CreateDirectory does nothing when the folder already exists.
                    string folderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "PDF");
                    Directory.CreateDirectory(folderPath);
                    string rutaPdfPhysical = Path.Combine(folderPath, fileName);

                    // The hard-coded Edge path is replaced by the configured Browser path whenever
                    // the settings object is present.
                    string executablePath = "C:\\Program Files (x86)\\Microsoft\\Edge\\Application\\msedge.exe";
                    if (nornevel != null)
                    {
                        executablePath = nornevel.Browser;
                    }

                    // await using disposes the browser even when a later step throws; the launch
                    // timeout is 300 seconds, and the flags let Chromium run without a sandbox and
                    // without relying on /dev/shm.
                    await using (var browser = await Puppeteer.LaunchAsync(new LaunchOptions
                    {
                        Headless = true,
                        ExecutablePath = executablePath,
                        Timeout = 300_000,
                        Args = new[] { "--no-sandbox", "--disable-setuid-sandbox", "--disable-dev-shm-usage" }
                    }))
                    {
                        string version = await browser.GetVersionAsync();

                        await using (var page = await browser.NewPageAsync())
                        {
                            // Screen media makes the PDF follow the page's screen styles rather
                            // than its print stylesheet.
                            await page.EmulateMediaTypeAsync(MediaType.Screen);
                            await page.SetViewportAsync(new ViewPortOptions
                            {
                                Width = 1280,
                                Height = 900,
                                DeviceScaleFactor = 1
                            });

                            // Navigate to the URL
                            try
                            {
                                // Networkidle2 treats navigation as finished once no more than two
                                // connections have been active for 500 ms, within a 120-second
                                // limit.
                                await page.GoToAsync(url, new NavigationOptions
                                {
                                    Timeout = 120_000,
                                    WaitUntil = new[] { WaitUntilNavigation.Networkidle2 }
                                });
                            }
                            catch (PuppeteerException ex) when (ex.Message.Contains("Invalid referrerPolicy"))
                            {
                                // اگر referrerPolicy نامعتبر باشد، از JavaScript استفاده می‌کنیم
                                string escapedUrl = url.Replace("'", "\\'");
                                // Fallback navigation sets window.location from script; single
                                // quotes are escaped so the URL stays inside the JavaScript string
                                // literal, and the wait that follows mirrors the normal path.
                                await page.EvaluateExpressionAsync($"window.location.href = '{escapedUrl}'");
                                await page.WaitForNavigationAsync(new NavigationOptions
                                {
                                    Timeout = 120_000,
                                    WaitUntil = new[] { WaitUntilNavigation.Networkidle2 }
                                });
                            }

                            // The body element must become visible within 60 seconds, or the inner
                            // catch reports code 804.
                            await page.WaitForSelectorAsync("body", new WaitForSelectorOptions
                            {
                                Timeout = 60_000,
                                Visible = true
                            });

                            // The injected style forces right-to-left direction and right
                            // alignment on html and body before rendering.
                            await page.AddStyleTagAsync(new AddTagOptions
                            {
                                Content = @"
                html, body { direction: rtl; text-align: right; }
                body { }
            "
                            });

                            // This waits for web fonts to finish loading, or resolves at once if
                            // the Font Loading API is absent.
                            await page.EvaluateFunctionAsync("() => document.fonts ? document.fonts.ready : Promise.resolve()");
                            await page.WaitForNetworkIdleAsync();

                            // PreferCSSPageSize lets a CSS @page size in the page override the A4
                            // landscape format given here.
                            await page.PdfAsync(rutaPdfPhysical, new PdfOptions
                            {
                                PrintBackground = true,
                                PreferCSSPageSize = true,
                                Format = PaperFormat.A4,
                                Landscape = true,
                                MarginOptions = new PuppeteerSharp.Media.MarginOptions
                                {
                                    Top = "10mm",
                                    Right = "10mm",
                                    Bottom = "12mm",
                                    Left = "10mm",
                                },
                                DisplayHeaderFooter = false
                            });

                            // The browser is closed before the response is built; the enclosing
                            // await using then disposes it.
                            await browser.CloseAsync();

                            string pdfRelativePath = "/PDF/" + fileName;

                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            message.IsOk = true;
                            message.Object = ipWeb + pdfRelativePath;

                            return Ok(message);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Browser launch, navigation or PDF failures land here and return code 804,
                    // with the inner exception text in Object.
                    message.Code = "804";
                    message.ErrorMessage = "Application Error : " + ex.Message;
                    message.IsOk = false;
                    message.Object = ex.InnerException?.Message ?? "No InnerException";
                    return Ok(message);
                }
            }
            catch (Exception ex)
            {
                // Failures outside the PDF block, such as reading settings, token validation or
                // the SQL query, get the same 804 shape.
                message.Code = "804";
                message.ErrorMessage = "Application Error : " + ex.Message;
                message.IsOk = false;
                message.Object = ex.InnerException?.Message ?? "No InnerException";
                return Ok(message);
            }
        }
    }
}
