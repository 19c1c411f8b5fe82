/*
 * Serves a POST endpoint that lists reference recorder rows, filtered by whichever of Operation,
 * Tables and Reference the request supplies. It builds one parameterized SQL query and runs it
 * through Dapper on a new connection. The rows are sorted newest ChangedOn first in memory and
 * returned in an ApplicationMessages envelope, with HTTP 200 in every case.
 */
using Dapper;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Repository;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;

namespace LorviVan.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GetRefrenceRecorderController : ControllerBase
    {

        private readonly ILogger<GetRefrenceRecorderController> _logger;

        public GetRefrenceRecorderController(ILogger<GetRefrenceRecorderController> logger)
        {
            _logger = logger;
        }

        #region GetRefrenceRecorder
        [HttpPost(Name = "GetRefrenceRecorder")]
        public async Task<IActionResult> Post([FromBody] ViewModelsRefrenceRecorders values)
        {
            ApplicationMessages message = new ApplicationMessages();
            try
            {
                var parameters = new DynamicParameters();
                // The fixed ChangedOn IS NOT NULL condition lets each optional filter be appended
                // with a leading AND; the Refrence column is also selected as Reference so it maps
                // onto the view model's Reference property.
                string query = "SELECT *, Refrence AS Reference FROM [dbo].[RefrenceRecorder] Where ChangedOn IS NOT NULL";
                // The strings "null" and "NULL" count as missing just like null or empty, so a
                // client sending the text null gets no Operation filter; Tables below follows the
                // same rule.
                if (values.Operation is not null && values.Operation != "" && values.Operation != "null" && values.Operation != "NULL")
                {
                    query += " AND Operation = @Operation";
                    parameters.Add("Operation", values.Operation);
                }
                if (values.Tables is not null && values.Tables != "" && values.Tables != "null" && values.Tables != "NULL")
                {
                    query += " AND [Tables] = @Tables";
                    parameters.Add("Tables", values.Tables);
                }
                // Zero means no Reference filter, so rows whose Reference is 0 cannot be selected
                // on their own.
                if (values.Reference != 0)
                {
                    query += " AND Refrence = @Reference";
                    parameters.Add("Reference", values.Reference);
                }

                var db = new SqlConnection(Connection.SetSolridex());
                // Sorting happens after the query returns, not in SQL; an empty match is still
                // reported as Code "200" with an empty list.
                var result = db.Query<ViewModelsRefrenceRecorders>(query, parameters).OrderByDescending(n => n.ChangedOn).ToList();
                message.Code = "200";
                message.ErrorMessage = "Success";
                message.IsOk = true;
                message.Object = result;
                return Ok(message);
            }
            catch (Exception exception)
            {
                if (exception.InnerException is not null)
                {
                    message.Code = "404";
                    message.IsOk = false;
                    message.ErrorMessage = "Application Error => " + exception.InnerException.Message;
                    message.Object = "Application Error =>  " + exception.InnerException.Message;
                    return Ok(message);
                }
                message.Code = "404";
                message.IsOk = false;
                message.ErrorMessage = "Application Error =>  " + exception.Message;
                message.Object = "Application Error =>  " + exception.Message;
                return Ok(message);
            }
        }
        #endregion
    }

}
