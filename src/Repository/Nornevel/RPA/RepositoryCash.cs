/*
 * Returns every RPA.Cash row, ordered by CashID, as a list of Cash models that Dapper maps from
 * the SELECT * column names.
 */
using Dapper;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using ViewModelCash = LorviVan.Model.Nornevel.Cash;

namespace LorviVan.Repository.Nornevel.RPA
{
    public class RepositoryCash
    {
        public async Task<List<ViewModelCash>> GetCash()
        {
            try
            {
                await using (SqlConnection connection = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                        await connection.OpenAsync();

                    string query = "SELECT * FROM RPA.Cash ORDER BY CashID";
                    var result = await connection.QueryAsync<ViewModelCash>(query);
                    return result.ToList();
                }
            }
            catch (Exception)
            {
                // A failed query returns null, not an empty list; an empty table gives an empty
                // list.
                return null;
            }
        }
    }
}
