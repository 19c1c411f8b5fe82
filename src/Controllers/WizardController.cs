/*
 * Provides MVC pages, hidden from the API explorer, for token verification, license download and
 * installation. DownloadLicense treats the signed-in user's Name as JSON for ViewModelLicense,
 * sends a text message and a token validation request, then returns the license fields joined by
 * '&' as a UTF-8 file. Users who are not signed in are redirected to a login or sign-in page.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;
using System.Text;

namespace LorviVan.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class WizardController : Controller
    {
        [Authorize]
        [Route("auth/verify-token")]
        [HttpGet]
        public async Task<IActionResult> Index()
        {
            // The public IP is fetched before the check and passed to the view through ViewBag.
            ViewBag.IP = await TokenValidation.GetPublicIpAddress();

            return User?.Identity?.IsAuthenticated ?? false ? View() : RedirectToAction("Index", "Login");
        }

        [Route("auth/download-license")]
        public async Task<IActionResult> DownloadLicense()
        {

            if (User?.Identity?.IsAuthenticated ?? false)
            {
                // Identity.Name must hold ViewModelLicense JSON for this and the reads below to
                // succeed.
                var objViewModel = JsonConvert.DeserializeObject<ViewModelLicense>(User?.Identity?.Name);
                string Username = objViewModel.Username; string Password = objViewModel.Password;
                var ip = objViewModel.Internet; string hard = objViewModel.HardDrive;
                var expire = objViewModel.ExpireDate; var installed = objViewModel.IsOk;
                SmsProviders sms = new SmsProviders();
                await sms.Send(25021, "09000000000", "COMPANYNAME$USERNAME$PASSWORD", $"نصب جدید وب سرویس${Username}${Password}");

                ApplicationMessages result = await TokenValidation.Send(Password, Username, hard, ip);
                string input = $"{ip}&{hard}&{expire}&{installed}&{Username}&{Password}";

                // Convert string to UTF8 bytes
                byte[] encodedData = Encoding.UTF8.GetBytes(input);

                return File(encodedData, "application/octet-stream", "Token.License");
            }

            return Redirect("/auth/sign-in");

        }

        [Route("/Install")]
        [HttpGet]
        public IActionResult Install()
        {
            return View();

        }
    }
}
