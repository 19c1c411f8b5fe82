/*
 * Handles browser sign-in by sending the user's credentials, with this machine's processor, disk,
 * name and public IP, to a remote login server. When that server returns an active license, it
 * issues a cookie authentication ticket. The sign-in page and the login action both put the public
 * IP in ViewBag first. SignOut clears the cookie and redirects to the sign-in page. SendServer
 * separately posts a token record to the license server and turns every outcome into an
 * ApplicationMessages value instead of throwing.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApiExplorer;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;

namespace LorviVan.Controllers
{
    [ApiExplorerSettings(IgnoreApi = true)]
    public class LoginController : Controller
    {
        // GET: Login
        [Route("auth/sign-in")]
        public async Task<IActionResult> Index()
        {
            ViewBag.IP = await TokenValidation.GetPublicIpAddress();
            return View();
        }

        /// <summary>
        /// Failures, an inactive license and success all return HTTP 200 with an
        /// ApplicationMessages&lt;string&gt;, so callers must check the message text, not the
        /// status code.
        /// </summary>
        [HttpPost]
        [Route("auth/sign-in/login")]
        public async Task<IActionResult> Login(string username, string password)
        {
            ViewBag.IP = await TokenValidation.GetPublicIpAddress();
            try
            {
                // Only empty, a single space or null is rejected; other whitespace-only values
                // such as two spaces pass.
                if (username == "" || username == " " || username == null)
                    return Ok(new ApplicationMessages<string>("username is not valid"));
                if (password == "" || password == " " || password == null)
                    return Ok(new ApplicationMessages<string>("password is not valid"));
                var apiUrl = NornevelConfiguration.GetNornevelConfiguration().LoginServer + "/api/Token/GenerateToken";
                // The current local time in ticks, encrypted, is sent as the Token field.
                var time = DateTime.Now.Ticks;
                string token = TokenValidation.EncryptString(time.ToString());
                // GetInt32 excludes its upper bound, so the secret is a random integer from 5090
                // to 6089 inclusive, encrypted before sending.
                var secretNumber = RandomNumberGenerator.GetInt32(5090, 6090);
                var secret = TokenValidation.EncryptString(secretNumber.ToString());

                var messageData = new
                {
                    Token = token,
                    Secret = secret,
                    UserName = username,
                    Password = password,
                    PublicIp = await TokenValidation.GetPublicIpAddress(),
                    Companycode = "8585",
                    Processorcode = TokenValidation.GetProcessor(),
                    Harddrivecode = TokenValidation.GetHardDrive(),
                    Computername = TokenValidation.GetName(),
                    SelUpdate = true

                };
                using (var httpClient = new HttpClient())
                {
                    var jsonMessage = JsonConvert.SerializeObject(messageData);
                    var content = new StringContent(jsonMessage, Encoding.UTF8, "application/json");
                    var response = await httpClient.PostAsync(apiUrl, content);
                    string responseContent = await response.Content.ReadAsStringAsync();

                    // The HTTP status is not examined: an empty body deserialises to null and
                    // takes the else branch with nothing appended, while invalid JSON throws into
                    // the catch block.
                    var t = JsonConvert.DeserializeObject<ApplicationMessages>(responseContent);


                    if (t?.IsOk == true)
                    {

                        // The license sits in the reply's Object field; its string form is parsed
                        // again as a ViewModelLicense, and a null Object throws into the catch
                        // block.
                        var z = JsonConvert.DeserializeObject<ViewModelLicense>(t.Object.ToString());

                        if (z != null && z.IsOk == true)
                        {
                            // The Name claim holds the whole license payload text, not the
                            // username, so later reads of the user name get that serialized
                            // license.
                            List<Claim> claims = new List<Claim>() {
                               new Claim(ClaimTypes.Name, t.Object.ToString(), ClaimValueTypes.String),
                           };
                            await SignInUser(claims);

                            return Ok(new ApplicationMessages<string>("success"));
                        }
                        else
                        {
                            // This message says the license is not active; it is sent when the
                            // parsed license is null or its IsOk is not true.
                            return Ok(new ApplicationMessages<string>("لایسنس شما فعال نیست"));
                        }
                    }
                    else
                    {
                        // This message says no response came from the server, followed by the
                        // server's ErrorMessage, or nothing when the reply itself was null.
                        return Ok(new ApplicationMessages<string>("پاسخی از سرور دریافت نشد : " + t?.ErrorMessage));
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception, including network failures and malformed JSON, is reported as a
                // server-side error message with the exception text.
                return Ok(new ApplicationMessages<string>("خطایی سمت سرور رخ داده است : " + e.Message));
            }

        }

        [Route("auth/sign-out")]
        public async Task<IActionResult> SignOut()
        {
            await SignOutUser();
            return RedirectToAction("Index", "Login");
        }

        private async Task SignInUser(List<Claim> claims)
        {
            ClaimsIdentity claimsIdentity = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);
            await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, new ClaimsPrincipal(claimsIdentity));
        }

        private async Task SignOutUser()
        {
            List<Claim> claims = new List<Claim>() {
                new Claim("Token",  string.Empty, ClaimValueTypes.String),
               new Claim(ClaimTypes.Name, string.Empty, ClaimValueTypes.String),
           };

            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);
        }



        /// <summary>
        /// Builds a token record with install time now and expiry and support dates one year ahead,
        /// then posts it to the license server's update endpoint. A non-success status returns that
        /// numeric code with the body, or "Server error" when the body is blank. Success returns
        /// code "200" with the parsed reply, and any exception returns "500".
        /// </summary>
        public async Task<ApplicationMessages> SendServer(string username, string password,string publicip,string hdd)
        {
            string apiUrl = NornevelConfiguration.GetNornevelConfiguration().LicenseServer + "/api/UpdateToken";
            try
            {
                using (HttpClient httpClient = new HttpClient())
                {
                    var messageData = new ViewModelToken()
                    {
                        Username = username,
                        Password = password,
                        InstallDate = DateTime.Now,
                        HasSupport = true,
                        IP = publicip,
                        IsOk = false,
                        IsInstalled = true,
                        CompanyName = username,
                        Cpu = "",
                        ExpireDate = DateTime.Now.AddYears(1),
                        ExpireSupport = DateTime.Now.AddYears(1),
                        Hdd = hdd,
                        Local = "",
                        Phone = "",
                        Version = 1
                    };

                    var jsonMessage = JsonConvert.SerializeObject(messageData);

                    var content = new StringContent(jsonMessage, Encoding.UTF8, "application/json");

                    var response = await httpClient.PostAsync(apiUrl, content);
                    string responseContent = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        return new ApplicationMessages
                        {
                            IsOk = false,
                            Code = ((int)response.StatusCode).ToString(),
                            ErrorMessage = string.IsNullOrWhiteSpace(responseContent)
                                ? "Server error"
                                : responseContent,
                            Object = null
                        };
                    }

                    // اگر سرور JSON برگردوند:
                    object parsedObj = null;
                    // Valid JSON, including a bare number or quoted string, becomes a Newtonsoft
                    // value; plain text fails to parse and is kept as the raw string.
                    try
                    {
                        // بعضی APIها {"ok":true,...} می‌دهند، بعضی فقط متن ساده
                        parsedObj = JsonConvert.DeserializeObject<object>(responseContent);
                    }
                    catch
                    {
                        parsedObj = responseContent; // متن خام
                    }

                    return new ApplicationMessages
                    {
                        IsOk = true,
                        Code = "200",
                        ErrorMessage = "Success",
                        Object = parsedObj
                    };
                }
            }
            catch (Exception e)
            {
                return new ApplicationMessages
                {
                    IsOk = false,
                    Code = "500",
                    ErrorMessage = e.Message,
                    Object = null
                };
            }
        }


    }
}
