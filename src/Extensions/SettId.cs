using Dapper;
using System.Data.Common;
using System.Data.SqlClient;
using LorviVan.Database;

namespace LorviVan.Extensions
{
    /// <summary>
    /// Hands out ERP keys and document numbers. Keys are counters in FMK.IDGeneration, one row per
    /// table (TableName such as 'SLS.Invoice', LastId the last key given); document numbers run per
    /// fiscal year.
    /// </summary>
    public static class SettId
    {
        private static string Name(string table) => table.Replace("[", "").Replace("]", "");

        private static string Quote(string name) => "[" + string.Join("].[", Name(name).Split('.')) + "]";

        /// <summary>
        /// The next free key of the table: one past the larger of its counter and its highest key.
        /// Nothing is reserved until Set writes the key back. A caller inside a transaction hands
        /// it in, so the keys it has written count.
        /// </summary>
        public static int GetLastId(string table, string idColumn, SqlConnection connection = null, DbTransaction transaction = null)
        {
            using var own = connection == null ? new SqlConnection(Connection.SepiNornevel()) : null;
            connection ??= own;
            var counter = connection.ExecuteScalar<int?>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = @TableName", new { TableName = Name(table) }, transaction) ?? 0;
            var highest = connection.ExecuteScalar<int?>("SELECT MAX(" + Quote(idColumn) + ") FROM " + Quote(table), null, transaction) ?? 0;
            return Math.Max(counter, highest) + 1;
        }

        public static void Set(string table, string idColumn, int id, SqlConnection connection = null, DbTransaction transaction = null)
        {
            using var own = connection == null ? new SqlConnection(Connection.SepiNornevel()) : null;
            (connection ?? own).Execute("UPDATE FMK.IDGeneration SET LastId = @LastId WHERE TableName = @TableName", new { LastId = id, TableName = Name(table) }, transaction);
        }

        /// <summary>
        /// Moves the table's counter on by step inside the caller's transaction and returns the
        /// new key, so a rollback gives the key back.
        /// </summary>
        public static int GetNextIdAndUpdateTrans(string table, SqlConnection connection, DbTransaction transaction, int step = 1)
        {
            connection.Execute("UPDATE FMK.IDGeneration SET LastId = LastId + @Step WHERE TableName = @TableName", new { Step = step, TableName = Name(table) }, transaction);
            return connection.ExecuteScalar<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = @TableName", new { TableName = Name(table) }, transaction);
        }

        public static int GetNextIdAndUpdate(string table, int step)
        {
            using var connection = new SqlConnection(Connection.SepiNornevel());
            return GetNextIdAndUpdateTrans(table, connection, null, step);
        }

        /// <summary>
        /// The next document number of the fiscal year: one past the highest Number the table holds
        /// for that year, or the entity's StartValue in FMK.NumberedEntity (else 1) for the year's
        /// first document. The third argument and the sale type do not split the numbering. Returns
        /// 0 when no number can be read, which callers replace with a random one.
        /// </summary>
        public static int GetNumberTrans(string table, int? fiscalYearRef, object period, int? saleTypeRef, string entityFullName, SqlConnection connection, DbTransaction transaction)
        {
            try
            {
                var highest = connection.ExecuteScalar<int?>("SELECT MAX([Number]) FROM " + Quote(table) + " WHERE [FiscalYearRef] = @FiscalYearRef", new { FiscalYearRef = fiscalYearRef }, transaction);
                if (highest != null)
                    return highest.Value + 1;
                return connection.ExecuteScalar<int?>("SELECT StartValue FROM FMK.NumberedEntity WHERE EntityFullName = @EntityFullName", new { EntityFullName = entityFullName }, transaction) ?? 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
