/*
 * Runs one SQL statement through Dapper, given only its text, a connection string and an optional
 * parameter object. Each method creates its own SqlConnection in a using declaration, so it is
 * disposed when the method returns. No connection or transaction carries over between calls, so
 * two calls never share uncommitted work.
 */
using Dapper;
using System.Data.SqlClient;

namespace LorviVan.Database
{
    /// <summary>
    /// One-call Dapper helpers for the repositories: each opens its own connection from the given
    /// connection string, runs one statement with its parameters and closes it again.
    /// </summary>
    public static class DapperEntities
    {
        /// <summary>
        /// Maps each row to T by column name. The await keeps the connection alive until Dapper has
        /// buffered all rows, so the list the caller gets no longer needs it.
        /// </summary>
        public static async Task<IEnumerable<T>> ReturnListQuery<T>(string query, string connectionString, object param = null)
        {
            using var connection = new SqlConnection(connectionString);
            return await connection.QueryAsync<T>(query, param);
        }

        /// <summary>
        /// Returns the first column of the first row converted to T, as in a COUNT or MAX query;
        /// the synchronous form blocks the calling thread.
        /// </summary>
        public static T ExecuteReturnScalar<T>(string query, string connectionString, object param = null)
        {
            using var connection = new SqlConnection(connectionString);
            return connection.ExecuteScalar<T>(query, param);
        }

        public static async Task<T> ExecuteReturnScalarQuery<T>(string query, string connectionString, object param = null)
        {
            using var connection = new SqlConnection(connectionString);
            return await connection.ExecuteScalarAsync<T>(query, param);
        }

        public static void ExecuteWitoutReturn(string query, string connectionString, object param = null)
        {
            using var connection = new SqlConnection(connectionString);
            connection.Execute(query, param);
        }

        public static async Task ExecuteWitoutReturnAsync(string query, string connectionString, object param = null)
        {
            using var connection = new SqlConnection(connectionString);
            await connection.ExecuteAsync(query, param);
        }
    }
}
