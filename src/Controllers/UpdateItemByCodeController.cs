/*
 * Exposes a POST endpoint that updates an item through RepositoryItem after validating the token
 * carried in the request body. Unlike the other update endpoints, it builds the
 * ApplicationMessages reply itself instead of using a response handler. All outcomes return HTTP
 * 200.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorviVan.Extensions;
using LorviVan.Repository;
using LorviVan.Repository.Nornevel.INV;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
	[Route("api/[controller]")]
	[ApiController]
	public class UpdateItemByCodeController : ControllerBase
	{
		private readonly ILogger<UpdateItemByCodeController> _logger;
		private readonly LogWriter _log;

		public UpdateItemByCodeController(ILogger<UpdateItemByCodeController> logger, LogWriter log)
		{
			_logger = logger;
			_log = log;
		}

		// POST : Update Item by ItemCode
		[HttpPost(Name = "UpdateItemByCode")]
		public async Task<IActionResult> Post([FromBody] ViewItem values)
		{

			ApplicationMessages message = new ApplicationMessages();
			_log._CallMethod_("UpdateItemByCode | " + JsonConvert.SerializeObject(values));

			try
			{
				if (TokenValidation.TokenValidations(values))
				{
					RepositoryItem result = new RepositoryItem();
					// The result of UpdateItem is not checked, so success is reported whenever the
					// call returns without throwing.
					result.UpdateItem(values);

					message.Object = "Success";
					message.IsOk = true;
					message.Code = "200";
					message.ErrorMessage = "Success";
					return Ok(message);
				}
				// Token failure here uses code 401 instead of the 800 used by the other update
				// endpoints, so a client that matches on 800 will not recognize it.
				message.Code = "401";
				message.ErrorMessage = "Application Error : Token Validation Failed";
				message.Object = "Application Error : Token Validation Failed";
				message.IsOk = false;
				_log._Logger_("UpdateItemByCode | " + message.ErrorMessage);
				return Ok(message);

			}
			catch (Exception frr)
			{
				// Exceptions give code 804 with the inner exception's message when there is one,
				// otherwise the outer one, and the error is logged before returning.
				if (frr.InnerException != null)
				{
					message.Code = "804";
					message.IsOk = false;
					message.ErrorMessage = "Application Error => " + frr.InnerException.Message;
					message.Object = "Application Error =>  " + frr.InnerException.Message;
					_log._Logger_("UpdateItemByCode | " + message.ErrorMessage);
					return Ok(message);
				}

				message.Code = "804";
				message.IsOk = false;
				message.ErrorMessage = "Application Error =>  " + frr.Message;
				message.Object = "Application Error =>  " + frr.Message;
				_log._Logger_("UpdateItemByCode | " + message.ErrorMessage);
				return Ok(message);
			}
		}

	}
}
