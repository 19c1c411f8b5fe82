/*
 * Exposes a POST endpoint that passes a party update request to RepositoryParty once the request's
 * token is accepted, then wraps the repository's string result through ApplicationResponseHandler.
 * The request body is logged on entry, and a new GUID track id goes with the call to the response
 * handler. Every outcome, including token failure and exceptions, is returned with HTTP 200, so
 * callers must read Code and IsOk to tell them apart.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.GNR;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;
using System;
using System.Threading.Tasks;

namespace LorviVan.Controllers
{
	[Route("api/[controller]")]
	[ApiController]
	public class UpdateCleanPartyPartyPhonePartyAddressByCodeController : ControllerBase
	{

		private readonly ILogger<UpdateCleanPartyPartyPhonePartyAddressByCodeController> _logger;
		private readonly LogWriter _log;

		public UpdateCleanPartyPartyPhonePartyAddressByCodeController(ILogger<UpdateCleanPartyPartyPhonePartyAddressByCodeController> logger,
																		  LogWriter log)
		{
			_logger = logger;
			_log = log;
		}

		//POST : Save
		[HttpPost(Name = "UpdateCleanPartyPartyPhonePartyAddressByCode")]
		[ProducesResponseType(200)]
		[ProducesErrorResponseType(typeof(ApplicationMessages))]
		public async Task<IActionResult> Post([FromBody] UpdateCleanPartyPartyPhonePartyAddressByCode values)
		{
			// A new id is made for each request and is used only when the repository result is
			// forwarded to the response handler.
			string _trackId = Guid.NewGuid().ToString();
			ApplicationMessages message = new ApplicationMessages();

			_log._CallMethod_("UpdateCleanQuotationByQuotationRef | " + JsonConvert.SerializeObject(values));

			try
			{
				// The token is read from the request body itself, and no repository work happens
				// unless it validates.
				if (TokenValidation.TokenValidations(values))
				{
					RepositoryParty result = new RepositoryParty();
					string outputResult = await result.UpdateCleanPartyPartyPhonePartyAddressByCode(values);
					var responeResultData = new ApplicationResponseHandler().ResponseHandler(outputResult, JsonConvert.SerializeObject(values), "UpdateCleanPartyPartyPhonePartyAddressByCode", _trackId);
					return Ok(responeResultData);
				}
				// A rejected token gives code 800 with a fixed message, while the exception
				// handlers below give 804.
				message.Code = "800";
				message.ErrorMessage = "توکن ورودی مورد تایید نمی باشد";
				message.Object = "Application Error : Token Validation Failed";
				message.IsOk = false;
				_log._Logger_("UpdateCleanQuotationByQuotationRef | " + message.ErrorMessage);
				return Ok(message);
			}
			catch (Exception frr)
			{
				// The inner exception's message is used in place of the outer one when it exists,
				// and the error is logged in both cases before returning.
				if (frr.InnerException != null)
				{
					message.Code = "804";
					message.IsOk = false;
					message.ErrorMessage = "Application Error => " + frr.InnerException.Message;
					message.Object = "Application Error =>  " + frr.InnerException.Message;
					_log._Logger_("UpdateCleanQuotationByQuotationRef | " + message.ErrorMessage);
					return Ok(message);
				}

				message.Code = "804";
				message.IsOk = false;
				message.ErrorMessage = "Application Error =>  " + frr.Message;
				message.Object = "Application Error =>  " + frr.Message;
				_log._Logger_("UpdateCleanQuotationByQuotationRef | " + message.ErrorMessage);
				return Ok(message);
			}
		}
	}
}
