/*
 * Recomputes the next ID for one table from its current data and stores it in the shared
 * ID-generation table. It reads the column's largest value plus one, then writes that number as
 * LastId in the [FMK].[IDGeneration] row for the table. Any failure is rethrown as a plain
 * Exception carrying only a message.
 */
using System.Data.SqlClient;
using Dapper;
using LorviVan.Database;

namespace LorviVan.Repository.Solridex
{
    public class RepositoryLastIdChecker
    {
        private static string __connectionstring = Connection.SepiNornevel();
        public void CheckLastId(string table, string columns)
        {
            try
            {
                SqlConnection _Connection = new(__connectionstring);
                // Closing brackets in the column name are doubled so it stays inside its own
                // brackets, while the table name is inserted as given.
                string _sql = "SELECT MAX([" + columns.Replace("]", "]]") + "])+1 AS ID FROM " + table;
                // An empty table gives MAX = NULL, and NULL+1 is NULL, so the fallback yields 1.
                // With a largest ID of 41 the result is 42.
                var maxId = _Connection.ExecuteScalar<int?>(_sql) ?? 1;

                // Brackets are stripped, so "[dbo].[Orders]" is looked up as "dbo.Orders".
                var _table = table.Replace("[", "").Replace("]", "");
                _sql = "UPDATE [FMK].[IDGeneration] SET [LastId] = @LastId WHERE [TableName] = @TableName";
                _Connection.ExecuteScalar<string>(_sql, new { LastId = maxId.ToString(), TableName = _table });
            }
            catch (Exception _Exception)
            {
                if (_Exception.InnerException != null)
                {
                    throw new Exception("Application Error : " + _Exception.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + _Exception.Message);
                }
            }
        }
    }
}
