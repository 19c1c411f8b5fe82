/*
 * Fetches all RPA.Pos rows ordered by PosID and maps them onto Pos models with Dapper, each call
 * using its own connection.
 */
using Dapper;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using ViewModelPos = LorviVan.Model.Nornevel.Pos;

namespace LorviVan.Repository.Nornevel.RPA
{
    public class RepositoryPos
    {
        public async Task<List<ViewModelPos>> GetPos()
        {
            try
            {
                await using (SqlConnection connection = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                        await connection.OpenAsync();

                    string query = "SELECT * FROM RPA.Pos ORDER BY PosID";
                    var result = await connection.QueryAsync<ViewModelPos>(query);
                    return result.ToList();
                }

            }
            catch (Exception)
            {
                // Any exception is caught and turned into a null result, so callers see no
                // exception.
                return null;
            }
        }
    }
}
