/*
 * Creates a local license file under the application's Configuration folder and exchanges posted
 * credentials for a token. GET writes the file once. It stores six values, each encrypted
 * separately and joined with '&': public IP, hard drive identifier, expiry ticks, activation flag
 * "False", a generated user name and a password. It then sends those credentials by SMS and to
 * TokenValidation.Send. POST decrypts the six parts by position and calls
 * TokenValidation.RepositoryToken only when the flag reads "True" and the expiry is still ahead.
 * Both actions answer HTTP 200 and report the outcome through ApplicationMessages.Code and IsOk.
 */
using System.Security.Cryptography;
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class TokenController : ControllerBase
    {
        private readonly ILogger<TokenController> _logger;
        private readonly LogWriter _log;

        public TokenController(ILogger<TokenController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }


        [HttpPost]
        public async Task<IActionResult> Post([FromBody] ViewModelsTokenGenerate values)
        {
            _log._CallMethod_("Token | " + Newtonsoft.Json.JsonConvert.SerializeObject(new { values?.Username }));
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                if (System.IO.File.Exists(path + "/Configuration/Token.License"))
                {
                    var licensePath = Path.Combine(path, "Configuration", "Token.License");
                    if (System.IO.File.Exists(licensePath))
                    {
                        // Get writes the license as a single '&'-joined string with no line
                        // breaks, so the file is read whole.
                        var lines = await System.IO.File.ReadAllTextAsync(licensePath);
                        // Split the file content into Lines
                        if (lines.Contains("&") == false)
                        {
                            message.Code = "202";
                            message.Object = "Token InCorrect";
                            message.ErrorMessage = "Token InCorrect";
                            message.IsOk = false;
                        }
                        // Parts are positional and must follow the order Get writes them: 0 IP, 1
                        // hard drive, 2 expiry ticks, 3 activation flag, 4 user name, 5 password.
                        string[] parts = lines.Split('&');

                        // Parse each part
                        string ip = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(0));
                        string hd = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(1));
                        string expire = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(2));
                        string status = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(3));
                        string user = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(4));
                        string pass = Repository.TokenValidation.DecryptString(parts.ElementAtOrDefault(5));
                        // The flag must decrypt to exactly "True". Get writes "False", and
                        // TokenValidationController rewrites the file with "True" once the stored
                        // user name is posted, so a new license is refused here until then.
                        if (status == "True")
                        {
                            var dt = DateTime.Now;
                            // Expiry is stored as the ticks of local time one year after the file
                            // was written. Any request whose DateTime.Now.Ticks is larger is
                            // refused. long.Parse throws on a null or non-numeric value, which
                            // ends in the catch with code 804.
                            if (dt.Ticks > long.Parse(expire))
                            {
                                message.Code = "202";
                                message.Object = "Expire Time";
                                message.ErrorMessage = "Expire Time";
                                message.IsOk = false;
                            }
                            else
                            {
                                // RepositoryToken receives both the posted credentials and the
                                // pair stored in the license. Its string result counts as a
                                // failure whenever it contains the substring "Error"; otherwise it
                                // is returned as the token in Object.
                                string resultToken = Repository.TokenValidation.RepositoryToken(values.Username, values.Password, user, pass);
                                if (resultToken.Contains("Error") == false)
                                {
                                    message.Code = "200";
                                    message.Object = resultToken;
                                    message.ErrorMessage = "Success";
                                    message.IsOk = true;
                                }
                                else
                                {
                                    message.Code = "203";
                                    message.Object = resultToken;
                                    message.ErrorMessage = "احراز هویت با خطا مواجه شد.";
                                    message.IsOk = false;
                                }
                            }
                        }
                        else
                        {
                            message.Code = "202";
                            message.Object = "Web Services Has Offline Please Active";
                            // ErrorMessage carries the decrypted flag text itself, for example
                            // "False" for a license that was never activated.
                            message.ErrorMessage = status;
                            message.IsOk = false;
                        }
                    }
                    else
                    {
                        message.Code = "202";
                        message.Object = "";
                        message.ErrorMessage = "Failed";
                        message.IsOk = false;
                    }
                }
                else
                {
                    message.Code = "202";
                    message.Object = "";
                    message.ErrorMessage = "No Found License";
                    message.IsOk = false;
                }
                // Every path that does not throw logs the ErrorMessage and returns HTTP 200, so
                // callers must read Code and IsOk rather than the HTTP status.
                _log._Logger_("Token | " + message.ErrorMessage);
                return Ok(message);

            }
            catch (Exception e)
            {
                // When an inner exception exists, its message is reported instead of the outer
                // one. Both branches use code 804 and still answer HTTP 200.
                if (e.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    _log._Logger_("Token | " + message.ErrorMessage);

                    return Ok(message);

                }
                message.Code = "804";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + e.Message;
                message.Object = "Application Error =>  " + e.Message;
                _log._Logger_("Token | " + message.ErrorMessage);

                return Ok(message);
            }

        }

        /// <summary>
        /// Once the file exists, GET only reports "Token Exist"; it never regenerates or resends
        /// credentials.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Get()
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                if (System.IO.File.Exists(path + "/Configuration/Token.License"))
                {
                    //Dispaly message token Exist
                    message.Code = " 200";
                    message.Object = "Token Exist";
                    message.ErrorMessage = "Success";
                    message.IsOk = true;
                }
                else
                {

                    Random rand = new Random();
                    // The user name is "SP-", a five-digit number, "U", then a second five-digit
                    // number, e.g. "SP-48213U90571". Random.Next excludes its upper bound, so each
                    // number runs from 10000 to 99998.
                    var adrss = "SP-" + rand.Next(10000, 99999).ToString() + "U" + rand.Next(10000, 99999);

                    //Generate Token Code   
                    var dt = DateTime.Now;
                    // The password comes from 32 bytes of RandomNumberGenerator output, rendered
                    // as 64 hex characters and then passed through ComputeSha256Hash.
                    var password = Repository.TokenValidation.ComputeSha256Hash(Convert.ToHexString(RandomNumberGenerator.GetBytes(32)));
                    var ip = await TokenValidation.GetPublicIpAddress();
                    var hard = TokenValidation.GetHardDrive();
                    //Encrpt  generated Code and write file
                    dt = DateTime.Now;
                    // Expiry is local now plus one calendar year, stored as tick text that Post
                    // later reads with long.Parse.
                    dt = dt.AddYears(1);
                    string expire = dt.Ticks.ToString();
                    // New licenses start inactive; Post refuses tokens until
                    // TokenValidationController rewrites this flag as "True".
                    string actions = "False";
                    string ips = Repository.TokenValidation.EncryptString(ip);
                    string hd = Repository.TokenValidation.EncryptString(hard);
                    string exp = Repository.TokenValidation.EncryptString(expire);
                    string act = Repository.TokenValidation.EncryptString(actions);
                    string user = Repository.TokenValidation.EncryptString(adrss);
                    string pass = Repository.TokenValidation.EncryptString(password);
                    // Both Post and TokenValidationController address the parts by index, so
                    // changing this order breaks both readers.
                    string licenseContent = $"{ips}&{hd}&{exp}&{act}&{user}&{pass}";
                    var configPath = Path.Combine(path, "Configuration");
                    // CreateDirectory does nothing when the folder already exists, so the write
                    // below also works on a first run.
                    Directory.CreateDirectory(configPath);
                    var licensePath = Path.Combine(configPath, "Token.License");
                    await System.IO.File.WriteAllTextAsync(licensePath, licenseContent);
                    SmsProviders sms = new SmsProviders();
                    // The generated user name and the plain password are sent by SMS with '$'
                    // between fields, before the server notification below.
                    await sms.Send(25021, "09120000000", "COMPANYNAME$USERNAME$PASSWORD", "نصب جدید وب سرویس" + "$" + adrss + "$" + password);
                    ApplicationMessages result = await Repository.TokenValidation.Send(password, adrss, hard, ip);
                    // The response is IsOk true with code 200 whether or not Send succeeds; only
                    // ErrorMessage tells "Success" apart from "Success NO Sent Server". The file
                    // is already on disk in both cases.
                    if (result.IsOk)
                    {
                        message.Code = "200";
                        message.Object = "Token Generate";
                        message.ErrorMessage = "Success";
                        message.IsOk = true;
                    }
                    else
                    {
                        message.Code = "200";
                        message.Object = "Token Generate";
                        message.ErrorMessage = "Success NO Sent Server";
                        message.IsOk = true;
                    }
                }
                return Ok(message);
            }
            catch (Exception e)
            {
                // Any failure, including the IP lookup, the file write or the SMS, answers code
                // 202 with the exception text in Object. A file written before the failure stays
                // on disk, so the next GET reports "Token Exist".
                message.Code = "202";
                message.Object = "Token Error : " + e.Message;
                message.ErrorMessage = "Error";
                message.IsOk = false;
                return Ok(message);
            }
        }




    }
}
