/*
 * Activates the license that TokenController.Get writes. The posted user name is compared with the
 * decrypted fifth part of the file; the posted password takes no part. On a match with an active
 * flag, the controller only reports online. On a match with an inactive flag, it deletes the file
 * and rewrites it with flag "True", a new one-year expiry and freshly read IP and hard drive
 * values. The stored credentials are kept, and the password is returned in Object. All outcomes
 * answer HTTP 200 inside ApplicationMessages.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class TokenValidationController : ControllerBase
    {
        private readonly ILogger<TokenValidationController> _logger;
        private readonly LogWriter _log;

        public TokenValidationController(ILogger<TokenValidationController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }


        [HttpPost(Name = "TokenValidation")]
        public async Task<IActionResult> Post([FromBody] ViewModelsTokenGenerate values)
        {
            _log._CallMethod_("TokenValidation | " + Newtonsoft.Json.JsonConvert.SerializeObject(new { values?.Username }));
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                var path = AppDomain.CurrentDomain.BaseDirectory;
                // If the license file is missing, no branch sets any message field, so the reply
                // is the ApplicationMessages as its constructor leaves it.
                if (System.IO.File.Exists(path + "/Configuration/Token.License"))
                {
                    var licensePath = Path.Combine(path, "Configuration", "Token.License");
                    if (System.IO.File.Exists(licensePath))
                    {

                        // Read the license file
                        var lines = await System.IO.File.ReadAllTextAsync(licensePath);

                        // Split the file content into Lines
                        string[] parts = lines.Split('&');

                        // Parse each part
                        string servicesIP = Repository.TokenValidation.EncryptString("True");
                        // Indexes 3, 4 and 5 are the flag, user name and password, in the order
                        // TokenController.Get writes them. Direct indexing throws
                        // IndexOutOfRangeException on a short file, which the catch turns into
                        // code 804.
                        string storageIPAdd = Repository.TokenValidation.DecryptString(parts[3]);
                        string username = Repository.TokenValidation.DecryptString(parts[4]);
                        string password = Repository.TokenValidation.DecryptString(parts[5]);
                        // This is an exact, case-sensitive comparison. A null body throws here and
                        // lands in the catch.
                        if (username == values.Username)
                        {
                            // An already active license is left untouched; nothing is written.
                            if (storageIPAdd == "True")
                            {
                                message.IsOk = true;
                                message.Code = "200";
                                message.ErrorMessage = "WebServices Online";
                                message.Object = "Success";

                            }
                            else
                            {
                                // The old file is deleted before the new one is written. If the IP
                                // lookup or the write below throws, no license remains, and the
                                // next TokenController GET creates one with new credentials.
                                System.IO.File.Delete(licensePath);
                                //RE Create File
                                //Generate Token Code   
                                var configPaths = Path.Combine(path, "Configuration");
                               var resultcode= Directory.CreateDirectory(configPaths);
                                var ip = await TokenValidation.GetPublicIpAddress();
                                var hard = TokenValidation.GetHardDrive();
                                //Encrpt  generated Code and write file
                                var dt = DateTime.Now;
                                // The new expiry counts from activation, not from creation. A
                                // license created a month before activation expires one year after
                                // activation.
                                dt = dt.AddYears(1);
                                string expire = dt.Ticks.ToString();
                                // "True" is the value TokenController.Post requires at index 3.
                                string actions = "True";
                                string ips = Repository.TokenValidation.EncryptString(ip);
                                string hd = Repository.TokenValidation.EncryptString(hard);
                                string exp = Repository.TokenValidation.EncryptString(expire);
                                string act = Repository.TokenValidation.EncryptString(actions);
                                // The credentials decrypted from the old file are re-encrypted
                                // unchanged, so the SMS and Send receive the same pair Get
                                // generated.
                                string user = Repository.TokenValidation.EncryptString(username);
                                string pass = Repository.TokenValidation.EncryptString(password);
                                string licenses = $"{ips}&{hd}&{exp}&{act}&{user}&{pass}";

                                var licenses2 = Path.Combine(configPaths, "Token.License");
                                await System.IO.File.WriteAllTextAsync(licenses2, licenses);

                                SmsProviders sms = new SmsProviders();
                                await sms.Send(25021, "09120000000", "COMPANYNAME$USERNAME$PASSWORD", "نصب جدید وب سرویس" + "$" + username + "$" + password);
                                ApplicationMessages result = await Repository.TokenValidation.Send(password, username, hard, ip);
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
                                message.IsOk = true;
                                message.Code = "200";
                                message.ErrorMessage = "WebServices Online";
                                message.Object = password;
                            }

                        }
                        else
                        {
                            // A mismatched user name answers code 202 and leaves the file as it
                            // was.
                            message.IsOk = false;
                            message.Code = "202";
                            message.ErrorMessage = "Username Correct";
                            message.Object = "Failed";
                        }


                    }
                }

                _log._Logger_("TokenValidation | " + message.ErrorMessage);
                return Ok(message);

            }
            catch (Exception e)
            {
                // An inner exception's message is preferred; both branches answer code 804 with
                // HTTP 200.
                if (e.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + e.InnerException.Message;
                    message.Object = "Application Error =>  " + e.InnerException.Message;
                    _log._Logger_("TokenValidation | " + message.ErrorMessage);

                    return Ok(message);

                }
                message.Code = "804";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + e.Message;
                message.Object = "Application Error =>  " + e.Message;
                _log._Logger_("TokenValidation | " + message.ErrorMessage);
                return Ok(message);
            }

        }

    }
}
