/*
 * Reads every row of RPA.Bank, ordered by BankID, and maps each row by column name onto the Bank
 * model through Dapper, opening a fresh connection for each call.
 */
using Dapper;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using ViewModelBank = LorviVan.Model.Nornevel.Bank;

namespace LorviVan.Repository.Nornevel.RPA
{
    public class RepositoryBank
    {
        public async Task<List<ViewModelBank>> GetBank()
        {
            try
            {
                await using (SqlConnection connection = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    if (connection.State == System.Data.ConnectionState.Closed)
                        await connection.OpenAsync();

                    string query = "SELECT * FROM RPA.Bank ORDER BY BankID";
                    var result = await connection.QueryAsync<ViewModelBank>(query);
                    return result.ToList();
                }
            }
            catch (Exception)
            {
                // Any failure, from connecting to mapping, yields null rather than an empty list,
                // so callers must check for null.
                return null;
            }
        }
    }
}
