using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Data.SqlClient;

namespace LorviVan.Controllers
{
	/// <summary>
	/// Serves web pages rather than API calls, so it is kept out of the API description.
	/// </summary>
	[ApiExplorerSettings(IgnoreApi = true)]
	public class UpdateController : Controller
	{
		// GET : Index Web Page 
		[HttpGet]
		public IActionResult Index()
		{

			return View();
		}

		// GET : Username Web Page 
		[HttpGet]
		public IActionResult Username(string username)
		{

			return View();
		}


	}
}
