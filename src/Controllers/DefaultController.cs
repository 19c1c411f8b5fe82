/*
 * Serves the signed-in dashboard pages and ticket pages for an MVC front end. Ticket actions
 * resolve the current user through RepositoryTokenCheck.GetToken(User.Identity.Name) and pass that
 * user's Id to RepositoryTicket. Settings pages read and write through NornevelJsonConfiguration.
 * A two-step download flow shares the session key "TOKEN-Key" and the file
 * Configuration/Token.License under the app base directory. DownloadTokenSms must run first in the
 * same session to store and send a code. DownloadTokens then checks that code and either creates
 * the file or returns the existing one.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using PuppeteerSharp;
using PuppeteerSharp.Media;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Solridex;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using LorviVan.ViewModels.Ixvira.ViewModelTicket;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace LorviVan.Controllers;

[ApiExplorerSettings(IgnoreApi = true)]
public class DefaultController : Controller
{

    [Authorize]
    [Route("/dash/home")]
    public async Task<IActionResult> Index()
    {
        if (User.Identity != null && User.Identity.IsAuthenticated)
        {
            var model = new ViewModelDefaultPage();
            // The Name claim is expected to hold JSON and is parsed into the token model shown on
            // the page, so a name that is not valid JSON throws here.
            model.Token = JsonConvert.DeserializeObject<ViewModelTokenCheck>(User.Identity.Name);
            RepositoryTicket Repo = new RepositoryTicket();
            var validation = await Repo.GetSliders();
            // When loading sliders fails, Sliders keeps its default and the page still renders.
            if (validation.IsOk)
            {
                model.Sliders = JsonConvert.DeserializeObject<List<ViewModelsSliders>>(validation.Object.ToString());
            }
            return View(model);
        }

        return RedirectToAction("Index", "Login");
    }

    [Route("/my-ticket")]
    public async Task<IActionResult> Ticket()
    {
        if (User.Identity != null && User.Identity.IsAuthenticated)
        {
            RepositoryTokenCheck Checker = new();
            var response = await Checker.GetToken(User.Identity.Name);
            // If no record matches the name, the page renders with no model, so the view must cope
            // with a missing ticket list.
            if (response != null)
            {
                RepositoryTicket Repo = new();
                var validation = await Repo.GetListTicket(response.Id);
                return View(validation);
            }
            return View();
        }

        return RedirectToAction("Index", "Login");
    }


    [Route("/create-ticket")]
    public IActionResult CreateTicket()
    {
        return View();
    }

    [HttpPost]
    public async Task<IActionResult> GenerateTicket(ViewModelTicketing value)
    {
        if (User.Identity != null && User.Identity.IsAuthenticated)
        {
            RepositoryTokenCheck Checker = new();
            var response = await Checker.GetToken(User.Identity.Name);
            // If the name resolves to no record, the ticket is still submitted, with Guid.Empty as
            // its owner.
            value.UserId = response?.Id ?? Guid.Empty;
            RepositoryTicket Repo = new();
            var validation = await Repo.GenerateTicket(value);
            if (validation != null && validation.IsOk)
            {
                return RedirectToAction("Ticket", "Default");
            }
            return RedirectToAction("CreateTicket", "Default");
        }
        else
        {
            return RedirectToAction("CreateTicket", "Default");
        }
    }

    [Route("/ticket/{id}")]
    public async Task<IActionResult> GetTicketItem(Guid id)
    {
        if (User.Identity != null && User.Identity.IsAuthenticated)
        {
            RepositoryTokenCheck Checker = new();
            var response = await Checker.GetToken(User.Identity.Name);
            if (response != null)
            {
                RepositoryTicket Repo = new();
                var validation = await Repo.GetListTicket(response.Id);
                // Only the current user's own list is searched. An id outside that list, or a null
                // list, gives the view a null model.
                return View(validation?.FirstOrDefault(c => c.Id == id));
            }
            return View();
        }

        return RedirectToAction("Index", "Login");
    }

    [HttpPost]
    public async Task<IActionResult> UpdateTicket(ViewModelTicketing value)
    {
        if (User.Identity != null && User.Identity.IsAuthenticated)
        {
            RepositoryTokenCheck Checker = new();
            var response = await Checker.GetToken(User.Identity.Name);
            value.UserId = response?.Id ?? Guid.Empty;
            RepositoryTicket Repo = new();
            var validation = await Repo.UpdateTicket(value);
            if (validation != null && validation.IsOk)
            {
                // On success the browser returns to the edited ticket's page. On failure, or
                // without a login, it goes to the ticket list instead.
                return Redirect($"/ticket/{value.Id.ToString()}");
            }
            return RedirectToAction("Ticket", "Default");
        }
        else
        {
            return RedirectToAction("Ticket", "Default");
        }
    }

    [Route("/dash/show-updates")]
    public async Task<IActionResult> GetUpdates()
    {
        RepositoryTicket Repo = new();
        // There is no login check here. Object is turned into a string and parsed as a JSON list,
        // and a failed call renders with a null model.
        var validation = await Repo.GetUpdates();
        if (validation.IsOk)
        {
            return View(JsonConvert.DeserializeObject<List<ViewModelsUpdates>>(validation.Object.ToString()));
        }
        return View(null);
    }

    [Authorize]
    [Route("/dash/settings")]
    public async Task<IActionResult> Settings()
    {
        NornevelJsonConfiguration Repo = new();
        var result = await Repo.GetConfiguration();
        return View(result);
    }

    [Authorize]
    public async Task<IActionResult> UpdateSetting(ViewModelSettingsPage model, IFormFile? logo, IFormFile? signer)
    {
        NornevelJsonConfiguration Repo = new();
        // The update result is ignored, so the user is sent back to Settings whether or not it
        // succeeded.
        var validation = await Repo.UpdateConfiguration(model, logo, signer);
        return RedirectToAction("Settings");
    }


    [Route("/dash/supports")]
    public async Task<IActionResult> Supports()
    {
        return View();
    }

    [Route("/dash/my-receipt")]
    public async Task<IActionResult> ShowReceipt()
    {
        return RedirectToAction("Index", "Default");
    }

    [Route("/dash/download-token")]
    public async Task<IActionResult> DownloadToken()
    {
        return View();
    }

    [Route("/dash/download-token-sms")]
    [HttpPost]
    public async Task<IActionResult> DownloadTokenSms()
    {
        // The upper bound is exclusive, so the code lies in 10000–99998. Each call overwrites the
        // code held in the session, and DownloadTokens compares against the latest one.
        var id = RandomNumberGenerator.GetInt32(10000, 99999);
        HttpContext.Session.SetString("TOKEN-Key", id.ToString());

        var date = string.Format("{0:yyyy-MM-dd}", DateTime.Now);

        // The formatted date and the code are appended to the message text, each after a '$'
        // separator. The send result is not inspected, and the action answers 200 either way.
        SmsProviders.VerifySendResponse result = await new SmsProviders().Send(25021, "09000000000", $"COMPANYNAME$USERNAME$PASSWORD", $"نصب جدید وب سرویس${date}${id.ToString()}");
        return Ok();
    }

    [Route("/dash/download-token-code/{code}")]
    public async Task<IActionResult> DownloadTokens(string code)
    {
        // Work happens only if this session has a stored code and the URL code equals it exactly.
        // Every other path falls through to an empty 200, which looks the same as a successful
        // generation.
        if (HttpContext.Session.GetString("TOKEN-Key") != null)
        {
            string? token = HttpContext.Session.GetString("TOKEN-Key");
            if (token != null)
            {
                if (code == token)
                {
                    string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration", "Token.License");

                    // The file is created only on the first matching call. Later matching calls
                    // download the existing file rather than making a new one.
                    if (!System.IO.File.Exists(filePath))
                    {
                        Random Rnd = new Random();
                        // This gives names such as SP-48213U90577, and because Random.Next
                        // excludes 99999 each number part stays within 10000–99998.
                        var username = $"SP-{Rnd.Next(10000, 99999).ToString()}U{Rnd.Next(10000, 99999).ToString()}";
                        var password = TokenValidation.ComputeSha256Hash(Convert.ToHexString(RandomNumberGenerator.GetBytes(32)));
                        var ip = await TokenValidation.GetPublicIpAddress();
                        var hard = TokenValidation.GetHardDrive();
                        // The expiry is one year from now, stored as DateTime ticks in string
                        // form.
                        var date = DateTime.Now.AddYears(1).Ticks.ToString();
                        var admin = "False";
                        var _ip = TokenValidation.EncryptString(ip);
                        var _hard = TokenValidation.EncryptString(hard);
                        var _date = TokenValidation.EncryptString(date);
                        var _admin = TokenValidation.EncryptString(admin);
                        var _username = TokenValidation.EncryptString(username);
                        var _password = TokenValidation.EncryptString(password);

                        // The six encrypted fields are joined with '&' in the order ip, drive,
                        // expiry, admin flag, username, password. This order is the layout of the
                        // file content.
                        var output = $"{_ip}&{_hard}&{_date}&{_admin}&{_username}&{_password}";
                        var directory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Configuration");
                        Directory.CreateDirectory(directory);
                        await System.IO.File.WriteAllTextAsync(filePath, output);

                        // The plain username and password go out by SMS and to
                        // TokenValidation.Send only after the file is written, so the file stays
                        // on disk even if either call throws.
                        await new SmsProviders().Send(25021, "09000000000", $"COMPANYNAME$USERNAME$PASSWORD", $"نصب جدید وب سرویس${username}${password}");

                        ApplicationMessages result = await TokenValidation.Send(password, username, hard, ip);

                        // No file is returned here. The client must call again with the same code
                        // to download what was just written.
                        return Ok();
                    }
                    else
                    {
                        byte[] fileBytes = await System.IO.File.ReadAllBytesAsync(filePath);
                        string fileName = "Token.License";

                        return File(fileBytes, "application/octet-stream", fileName);
                    }
                }
            }
        }
        return Ok();
    }
}
