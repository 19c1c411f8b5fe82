/*
 * Exposes a POST endpoint that returns party records for a request body of type
 * GetPartyPartyPhonePartyAddress. The request is first checked with
 * TokenValidation.TokenValidations. Its Entites value then picks a RepositoryParty query, and a
 * non-empty Search text narrows that query. Every outcome, including failures and caught
 * exceptions, is returned through Ok, so the real status travels in ApplicationMessages.Code
 * ("200", "202", "800" or "804") rather than in the HTTP status.
 */
using LorviVan.Model.Nornevel;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using Microsoft.AspNetCore.Mvc;
using LorviVan.Repository;
using System;
using Newtonsoft.Json;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetPartyPartyPhonePartyAddressController : ControllerBase
    {
        private readonly ILogger<GetPartyPartyPhonePartyAddressController> _logger;

        public GetPartyPartyPhonePartyAddressController(ILogger<GetPartyPartyPhonePartyAddressController> logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Each repository result is checked for emptiness before it is wrapped in the shared
        /// ApplicationMessages. A rejected token skips every query.
        /// </summary>
        [HttpPost(Name = "GetPartyPartyPhonePartyAddress")]
        [ProducesResponseType(200)]
        [ProducesErrorResponseType(typeof(ApplicationMessages))]
        public async Task<IActionResult> Post([FromBody] GetPartyPartyPhonePartyAddress values)
        {
            // A new id is made per request and is passed to ApplicationResponseHandler only in the
            // empty-result branches.
            string _trackId = System.Guid.NewGuid().ToString();
            // A single message object is filled in by whichever branch returns first.
            ApplicationMessages message = new();
            try
            {
                if (TokenValidation.TokenValidations(values))
                {

                    // Entites is compared with ==, which is case-sensitive, so "Didar", null or
                    // any other value falls through to the unfiltered query further down.
                    if (values.Entites == "didar")
                    {

                        // With Search null or "", this block is skipped and the unfiltered "didar"
                        // query below runs instead.
                        if (!string.IsNullOrEmpty(values.Search))
                        {

                            var repository = new RepositoryParty();
                            // The search text passes through LanguageConvertor.ArabicConvertor
                            // before it reaches the repository, so the query sees the converted
                            // string, not the raw input.
                            string farsisearch = LanguageConvertor.ArabicConvertor(values.Search);
                            var query = await repository.GetPartyPartyPhonePartyAddressdidarSearch(farsisearch);

                            // An empty result is not returned as a "200" message. It is handed to
                            // ApplicationResponseHandler with the serialized request, the query
                            // name and the track id, and whatever that returns is sent back.
                            if (!query.Any())
                            {
                                string messag0 = "Application Error : Request Result Null Or Empty Please Search For Name Or LastName Or PartyCode";
                                var resultapt0 = new ApplicationResponseHandler().ResponseHandler(messag0,
                                    JsonConvert.SerializeObject(values), "GetPartyPartyPhonePartyAddressdidarSearch", _trackId);
                                return Ok(resultapt0);
                            }

                            message.Object = query;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }

                        // The "didar" request had no usable Search text, so this path reads the
                        // whole "didar" set without a filter.
                        var repository1 = new RepositoryParty();

                        var query1 = await repository1.GetPartyPartyPhonePartyAddressdidar();

                        if (!query1.Any())
                        {
                            string messag1 = "Application Error : Noting Found";
                            // The query name passed here matches the search path even though the
                            // unfiltered query ran.
                            var resultapt1 = new ApplicationResponseHandler().ResponseHandler(messag1,
                                JsonConvert.SerializeObject(values), "GetPartyPartyPhonePartyAddressdidarSearch", _trackId);
                            return Ok(resultapt1);
                        }

                        message.Object = query1;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }

                    else if (values.Entites == "search")
                    {

                        // Runs the same repository calls and response handling as the "didar"
                        // branch above, so a caller gets identical results for either Entites
                        // value.
                        if (!string.IsNullOrEmpty(values.Search))
                        {

                            var repository = new RepositoryParty();
                            string farsisearch = LanguageConvertor.ArabicConvertor(values.Search);
                            var query = await repository.GetPartyPartyPhonePartyAddressdidarSearch(farsisearch);

                            if (!query.Any())
                            {
                                string messag0 = "Application Error : Request Result Null Or Empty Please Search For Name Or LastName Or PartyCode";
                                var resultapt0 = new ApplicationResponseHandler().ResponseHandler(messag0,
                                    JsonConvert.SerializeObject(values), "GetPartyPartyPhonePartyAddressdidarSearch", _trackId);
                                return Ok(resultapt0);
                            }

                            message.Object = query;
                            message.IsOk = true;
                            message.Code = "200";
                            message.ErrorMessage = "Success";
                            return Ok(message);
                        }

                        var repository1 = new RepositoryParty();

                        var query1 = await repository1.GetPartyPartyPhonePartyAddressdidar();

                        if (!query1.Any())
                        {
                            string messag1 = "Application Error : Noting Found";
                            var resultapt1 = new ApplicationResponseHandler().ResponseHandler(messag1,
                                JsonConvert.SerializeObject(values), "GetPartyPartyPhonePartyAddressdidarSearch", _trackId);
                            return Ok(resultapt1);
                        }

                        message.Object = query1;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }


                    // Reached for any Entites value other than the two above; this query takes no
                    // search text, so Search is ignored here.
                    var repository2 = new RepositoryParty();
                    var query2 = await repository2.GetPartyPartyPhonePartyAddress();
                    List<Party>? result2 = query2;
                    // Both null and an empty list fall to the "202" response below, which still
                    // carries result2 as its Object.
                    if (result2 != null && result2.Count > 0)
                    {
                        message.Object = result2;
                        message.IsOk = true;
                        message.Code = "200";
                        message.ErrorMessage = "Success";
                        return Ok(message);
                    }

                    message.Object = result2;
                    message.IsOk = false;
                    message.Code = "202";
                    // When result2 is null, the ?. call yields null and the concatenation leaves
                    // only the fixed prefix.
                    message.ErrorMessage = "Request Result Null Or Empty" + result2?.ToString();
                    return Ok(message);

                }

                // Code "800" marks a failed token check and is still returned with HTTP 200.
                message.Code = "800";
                message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
                message.Object = "Application Error : Token Validation Failed";
                message.IsOk = false;
                return Ok(message);
            }
            catch (Exception ex)
            {
                // When an inner exception exists, only its message is reported and the outer
                // message is dropped. Nested exceptions deeper than one level are not examined.
                if (ex.InnerException != null)
                {
                    message.Code = "804";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + ex.InnerException.Message;
                    message.Object = "Application Error =>  " + ex.InnerException.Message;
                    return Ok(message);
                }

                // Both exception paths use code "804" and put the same text into ErrorMessage and
                // Object.
                message.Code = "804";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + ex.Message;
                message.Object = "Application Error =>  " + ex.Message;
                return Ok(message);
            }
        }

    }
}
