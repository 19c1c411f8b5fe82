/*
 * Exposes a POST endpoint that returns the list of sale types from RepositorySaleTypes. Each call
 * gets a new GUID track id. The request is serialized with Password and Token stripped by
 * MaskSecrets and passed to _log._CallMethod_, and only then is the token validated. A non-empty
 * list returns Code "200". An empty one is built by ApplicationResponseHandler with the track id,
 * and a token failure gives "800". Any exception gives "804". Every branch returns HTTP 200, with
 * the outcome in the ApplicationMessages envelope.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.Extensions;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using Dapper;
 
using Newtonsoft.Json;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.Repository;
using LorviVan.ResponeHandler;
using LorviVan.Model.Nornevel;


namespace LorviVan.Controllers
{
    /// <summary>
    /// Routed to api/GetSaleType.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]   
    public class GetSaleTypeController : ControllerBase
    {
        private readonly ILogger<GetSaleTypeController> _logger;
        /// <summary>
        /// LogWriter comes from dependency injection and is used at the start of every request.
        /// </summary>
        private readonly LogWriter _log;
        public GetSaleTypeController(ILogger<GetSaleTypeController> logger, LogWriter log)
        {
            _logger = logger;
            _log = log;
        }
    

        /// <summary>
        /// دریافت داده نوع معاملات فروش
        /// نوع معاملات فروش را دریافت می کنیم
        ///  <br />
        /// PostMan  JSon Example
        /// <br />
        /// فقط توکن آدرس
        /// <br />  "Token": "YOUR_TOKEN"
        ///<br />{
        /// <br />  "UserName": "YOUR_USERNAME",
        /// <br />  "Password": "YOUR_PASSWORD",
        /// <br />  "Token": "YOUR_TOKEN"
        /// <br />}
        /// </summary>
        /// <param name="values"> app token request</param>
        /// <returns></returns>
        [HttpPost(Name = "GetSaleType")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetSaleType values)
        {
            // A fresh GUID string per request; it is used only when no sale types are found, to
            // tag the handler's response.
            string _trackId = Guid.NewGuid().ToString();
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                // Logging happens before validation, so calls with a bad token are recorded too,
                // without their secrets.
                _log._CallMethod_(MaskSecrets(values));
                bool TokenValid = TokenValidation.TokenValidations(values);
                if (TokenValid)
                {
                    var SaleTypeData = new RepositorySaleTypes();
                    // Unlike the other endpoints there is no null check; Any on a null list throws
                    // ArgumentNullException, which the catch turns into code "804".
                    List<SaleType> result = await SaleTypeData.GetSaleType();
                    if (result.Any())

                    {
                        message.Object = result;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }
                    else
                    {
                        // An empty list is handed to ApplicationResponseHandler, which builds the
                        // envelope from the error text, the request body serialized with
                        // JsonConvert, the endpoint name and the track id.
                        var Error = "Application Error : No Sales Type Found";
                        ApplicationMessages unit = new ApplicationResponseHandler().ResponseHandler(Error, JsonConvert.SerializeObject(values), "GetSaleType" , _trackId);
                        return Ok(unit);
                    }
                }
                else
                {
                    // Token failure uses code "800"; ErrorMessage carries the Persian text and
                    // Object the English one.
                    message.Code = "800";
                    message.ErrorMessage = "" + "توکن ورودی مورد تایید نمی باشد";
                    message.Object = "Application Error : Token Validation Failed";
                    message.IsOk = false;
                    return Ok(message);
                }

            }
            catch (Exception ex)
            {
                // The inner exception's message wins when present; both paths use code "804".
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

        /// <summary>
        /// Turns the request into compact JSON with the top-level Password and Token properties
        /// removed, so {"UserName":"u","Password":"p","Token":"t"} becomes {"UserName":"u"}; null
        /// yields the text null, and JObject.Remove simply returns false when a name is absent.
        /// </summary>
        private static string MaskSecrets(object values)
        {
            if (values == null)
            {
                return JsonConvert.SerializeObject(values);
            }
            // Property names come from the serializer, and Remove matches them exactly, so a
            // property serialized under a different name or case is kept.
            var json = Newtonsoft.Json.Linq.JObject.FromObject(values);
            json.Remove("Password");
            json.Remove("Token");
            return json.ToString(Formatting.None);
        }
    }
}
