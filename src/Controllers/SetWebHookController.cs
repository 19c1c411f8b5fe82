/*
 * Updates one configuration value in the database from a posted request. It also provides static
 * helpers that write and read webhook settings as JSON on disk. Post runs a single parameterized
 * UPDATE and wraps the outcome in an ApplicationMessages envelope, while the two JSON helpers work
 * independently of it and of each other.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Threading.Tasks;
using Dapper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Controllers
{
	[Route("api/[controller]")]
	[ApiController]

	public class SetWebHookController : ControllerBase
	{
		private readonly ILogger<SetWebHookController> _logger;
		private readonly IConfiguration Configuration;

		public SetWebHookController(ILogger<SetWebHookController> logger, IConfiguration configuration)
		{
			_logger = logger;
			Configuration = configuration;
		}

		//POST : Save
		[HttpPost(Name = "SetWebHook")]
		public async Task<IActionResult> Post([FromBody] VmSetWebHook values)
		{
			ApplicationMessages message = new ApplicationMessages();
			try
			{
				// Only the row keyed CompanyWebSite is changed, and the new text is bound as the
				// @Value parameter rather than joined into the SQL. SQL Server ignores trailing
				// spaces when it compares strings with =, so the padded literal still matches the
				// key.
				string querry = @"UPDATE [FMK].[Configuration] SET [Value]  = @Value" +
								"  WHERE        ([Key] = 'CompanyWebSite                                    ')";

				var conn = new SqlConnection(Connection.SepiNornevel());
				await conn.ExecuteAsync(querry, new { Value = values.Value });

				message.Code = "200";
				message.IsOk = true;
				message.ErrorMessage = "Success";
				message.Object = "Success";
				return Ok(message);
			}
			catch (Exception frr)
			{
				// Failures still return HTTP 200, so the caller must check IsOk and Code. The
				// inner exception's message is used when there is one.
				if (frr.InnerException != null)
				{
					message.Code = "404";
					message.IsOk = false;
					message.ErrorMessage = "Application Error => " + frr.InnerException.Message;
					message.Object = "Application Error =>  " + frr.InnerException.Message;
					return Ok(message);
				}

				message.Code = "404";
				message.IsOk = false;
				message.ErrorMessage = "Application Error =>  " + frr.Message;
				message.Object = "Application Error =>  " + frr.Message;
				return Ok(message);
			}
		}


		public static void SaveToJson(List<VmSetWebHook> items)
		{
			string json = JsonConvert.SerializeObject(items);
			// This overwrites any existing file, and the path is built from the application base
			// directory with a Windows path separator.
			System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + "Configuration\\WebHook.json", json);
		}

		public static ListVmSetWebHook LoadFromJson(string filePath)
		{
			string json = System.IO.File.ReadAllText(filePath);
			ListVmSetWebHook result = JsonConvert.DeserializeObject<ListVmSetWebHook>(json);
			return result;
		}



	}
}
