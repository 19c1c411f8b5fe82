/*
 * Loads all rows of RPA.BankAccount in BankAccountID order into BankAccount models through Dapper,
 * using a new connection that the await using block disposes when the call ends.
 */
using Dapper;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using ViewModelBankAccount = LorviVan.Model.Nornevel.BankAccount;

namespace LorviVan.Repository.Nornevel.RPA
{
    public class RepositoryBankAccount
    {
        public async Task<List<ViewModelBankAccount>> GetBankAccount()
        {
            try
            {
                await using (SqlConnection connection = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    // A freshly constructed connection starts closed, so this check always opens
                    // it before the query.
                    if (connection.State == System.Data.ConnectionState.Closed)
                        await connection.OpenAsync();

                    string query = "SELECT * FROM RPA.BankAccount ORDER BY BankAccountID";
                    var result = await connection.QueryAsync<ViewModelBankAccount>(query);
                    return result.ToList();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
