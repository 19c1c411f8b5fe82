/*
 * Turns a stored quotation into a PDF by rendering its web page in a headless Chromium-based
 * browser, then returns a public link to the saved file. The single POST action first checks that
 * a quotation reference was sent, then validates the caller's token, then confirms the reference
 * exists in the quotation table. It then opens the quotation page, forces right-to-left layout,
 * waits for fonts and network activity to settle and prints a landscape A4 PDF into wwwroot/PDF.
 * Every outcome, failures included, is returned with HTTP 200, and the ApplicationMessages body's
 * Code and IsOk fields report success or the error.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using Dapper;
using System.Data.SqlClient;
using System.Net.WebSockets;
using PuppeteerSharp;
using System.Net.NetworkInformation;
using System.Management;
using System.Security.Cryptography;



namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetQuotationQuotationItemByQuotationRefPDFController : ControllerBase
    {
        private readonly ILogger<GetQuotationQuotationItemByQuotationRefPDFController> _logger;
        /// <summary>
        /// Static, so the connection string is read once when the type is initialized and then
        /// shared by every request.
        /// </summary>
        private static string __connectionstring = LorviVan.Database.Connection.SepiNornevel();
        /// <summary>
        /// Each controller instance gets its own connection object; Dapper opens it for the query
        /// if it is closed and closes it again afterwards.
        /// </summary>
        SqlConnection sql = new SqlConnection(__connectionstring);
        public GetQuotationQuotationItemByQuotationRefPDFController(ILogger<GetQuotationQuotationItemByQuotationRefPDFController> logger, IConfiguration configuration)
        {
            _logger = logger;
        }

        /// <summary>
        /// دریافت خروجی سند فروش
        /// خروجی سند فروش را به کمک رفرنس سند دریافت می کنیم
        /// <br />
        /// PostMan  JSon Example
        /// <br />{
        /// <br /> "QuotationRef": 2159
        ///  ,"UserName": "YOUR_USERNAME"
        ///  ,"Password": "YOUR_PASSWORD"
        ///  ,"Token" :"YOUR_TOKEN"
        /// <br />}       
        /// </summary>
        /// <param name="values"> Get Quotation PDF</param>
        /// <returns></returns>
        [HttpPost(Name = "GetQuotationQuotationItemByQuotationRefPDF")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetQuotationQuotationItemByQuotationRefPDF values)
        {
          

            // Each request gets a new identifier, which is passed to the response handler so its
            // error entries can be matched to this call.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages _message = new ApplicationMessages();
            try
            {
               

                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration nornevelConfig = NornevelConfiguration.GetNornevelConfiguration();
                var MyIPWeb = nornevelConfig.IPWebServer ?? "127.0.0.1";

                var MyIP = nornevelConfig.IPLocal ?? "127.0.0.1";
                // This check runs before token validation, so a request with no reference and a
                // bad token gets the missing-reference error, not code 800.
                if (!values.QuotationRef.HasValue)
                {
                    string Error = "Application Error : QuotationRef Required";
                    ApplicationMessages unit = new ApplicationResponseHandler().ResponseHandler(Error, JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByQuotationRefPDF" , _trackId);
                    return Ok(unit);
                }

                // A failed token check returns code 800 with IsOk false, and it stops before any
                // database or browser work.
                if (!Repository.TokenValidation.TokenValidations(values))
                {
                    _message.Code = "800";
                    _message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                    _message.Object = "Application Error : Token Validation Failed";
                    _message.IsOk = false;
                    return Ok(_message);
                }

                var InputRef = "SELECT QuotationId FROM SLS.Quotation WHERE QuotationId = @Ref";
                // QueryFirstOrDefault<int?> yields null when no row matches, so a reference such
                // as 2159 with no quotation row takes the error branch below.
                var InputRefResult = sql.QueryFirstOrDefault<int?>(InputRef, new { Ref = values.QuotationRef });
                if (InputRefResult == null)
                {
                    string Error = "Application Error : Cant Find Quotation Ref";
                    ApplicationMessages unit = new ApplicationResponseHandler().ResponseHandler(Error, JsonConvert.SerializeObject(values), "GetQuotationQuotationItemByQuotationRefPDF" , _trackId);
                    return Ok(unit);
                }

                // With reference 2159 the address becomes "{IPLocal}/Quotation/2159", and the
                // value of IPLocal is inserted exactly as configured.
                var Url = $"{MyIP}/Quotation/{values.QuotationRef}";
                // 2) مسیر خروجی روی سرور شما
                string fileName = $"{DateTime.UtcNow:yyyyMMdd-HHmmssfff}-{Convert.ToHexString(RandomNumberGenerator.GetBytes(16))}.pdf";
                // Files go under the application's wwwroot/PDF so they can be served at /PDF.
                // CreateDirectory does nothing if the folder already exists. The file name, a UTC
                // timestamp plus 32 hex characters from 16 random bytes, keeps concurrent requests
                // from overwriting each other.
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot", "PDF");
                Directory.CreateDirectory(folder);
                try
                {
                    string pdfPath = Path.Combine(folder, fileName);
                    string browser = "C:\\Program Files (x86)\\Microsoft\\Edge\\Application\\msedge.exe";
                    // Whenever the configuration object exists, its Browser value replaces the
                    // hard-coded default path.
                    if (nornevelConfig != null) {
                        browser = nornevelConfig.Browser;
                    }
                    
                        // 2) مسیر اجرای همان Chromium نصب شده روی سرور
                        var launch = new LaunchOptions
                        {
                            Headless = true,
                            ExecutablePath = browser, // مسیر نصب شما (بدون تغییر)
                            Timeout = 300000,
                            Args = new[] { "--no-sandbox", "--disable-setuid-sandbox", "--disable-dev-shm-usage" }
                        };
                        // The "await using" disposes the browser and the page when the scope ends,
                        // even if a later step throws. The launch timeout of 300000 ms is five
                        // minutes.
                        await using var browser2 = await Puppeteer.LaunchAsync(launch);
                        var version = await browser2.GetVersionAsync();
                        await using var page = await browser2.NewPageAsync();



                        // 4) نمایش استایل صفحه (قبل از پیمایش)
                        await page.EmulateMediaTypeAsync(PuppeteerSharp.Media.MediaType.Screen);

                        // (اختیاری) جلوگیری از مشکلات viewport هنگام پیمایش
                        await page.SetViewportAsync(new ViewPortOptions { Width = 1280, Height = 900, DeviceScaleFactor = 1 });

                        // 3) باز کردن صفحه (با هندل خطای referrerPolicy)
                        try
                        {
                            // Navigation counts as finished once no more than two network
                            // connections have been active for a while, with a limit of 120
                            // seconds.
                            await page.GoToAsync(Url, new NavigationOptions
                            {
                                Timeout = 120000,
                                WaitUntil = new[] { WaitUntilNavigation.Networkidle2 }
                            });
                        }
                        catch (PuppeteerSharp.PuppeteerException ex) when (ex.Message.Contains("Invalid referrerPolicy"))
                        {
                            // ما با ناوبری بی‌رفرِر عبور می‌کنیم:
                            var safeUrl = Url.Replace("'", "\\'");
                            // This is the fallback when navigation throws the referrer-policy
                            // error: the page script sets the location itself and the code waits
                            // for that navigation. Apostrophes were escaped first so the address
                            // stays inside the script's string literal.
                            await page.EvaluateExpressionAsync($"window.location.href = '{safeUrl}'");
                            await page.WaitForNavigationAsync(new NavigationOptions
                            {
                                Timeout = 120000,
                                WaitUntil = new[] { WaitUntilNavigation.Networkidle2 }
                            });
                        }

                        // 5) صبر برای آماده‌شدن صفحه
                        await page.WaitForSelectorAsync("body", new WaitForSelectorOptions { Visible = true, Timeout = 60000 });

                        // RTL
                        await page.AddStyleTagAsync(new AddTagOptions
                        {
                            Content = @"
                html, body { direction: rtl; text-align: right; }
                body { }
            "
                        });
                        // Waiting on document.fonts.ready lets text be printed with its loaded
                        // fonts; the promise resolves at once in pages without the font loading
                        // API.
                        await page.EvaluateFunctionAsync("() => document.fonts ? document.fonts.ready : Promise.resolve()");
                        // A second idle wait catches requests started by the injected style or by
                        // font loading before the PDF is captured.
                        await page.WaitForNetworkIdleAsync();

                        // 6) خروجی PDF
                        await page.PdfAsync(pdfPath, new PdfOptions
                        {
                            PrintBackground = true,
                            PreferCSSPageSize = true,
                            Format = PuppeteerSharp.Media.PaperFormat.A4,
                            Landscape = true,
                            MarginOptions = new PuppeteerSharp.Media.MarginOptions
                            {
                                Top = "10mm",
                                Right = "10mm",
                                Bottom = "12mm",
                                Left = "10mm"
                            },
                            DisplayHeaderFooter = false
                        });

                        // The browser is closed explicitly so the process ends before the response
                        // is built; the later disposal then has nothing left to close.
                        await browser2.CloseAsync();

                        var publicPath = $"/PDF/{fileName}";


                        _message.Code = "200";
                        _message.ErrorMessage = "Success";
                        _message.IsOk = true; 
                        // The returned link is IPWebServer followed by "/PDF/" and the generated
                        // file name, for example "{IPWebServer}/PDF/{timestamp}-{hex}.pdf".
                        _message.Object = $"{MyIPWeb}{publicPath}";
                        return Ok(_message);
                }
                catch (Exception e)
                {
                    // Rendering failures such as browser launch, navigation timeouts or PDF
                    // writing land here. They use the same code 804 and message shape as the outer
                    // handler.
                    _message.Code = "804";
                    _message.ErrorMessage = "Application Error : " + e.Message;
                    _message.IsOk = false;
                    _message.Object = e.InnerException?.Message ?? "No InnerException";
                    return Ok(_message);
                }
            }
            catch (Exception e)
            {
                // The outer handler covers failures in configuration loading, token validation and
                // the database lookup. It puts the inner exception's message, if any, into Object.
                _message.Code = "804";
                _message.ErrorMessage = "Application Error : " + e.Message;
                _message.IsOk = false;
                _message.Object = e.InnerException?.Message ?? "No InnerException";
                return Ok(_message);
            }
        }

    }
}
