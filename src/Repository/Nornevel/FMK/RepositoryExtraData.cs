using Dapper;
using System.Data.Common;
using System.Data.SqlClient;
using LorviVan.Database;
using LorviVan.ViewModels.Nornevel;

namespace LorviVan.Repository.Nornevel.FMK
{
    /// <summary>
    /// Writes FMK.ExtraData rows, the notes and extra fields the ERP keeps for its records.
    /// </summary>
    public class RepositoryExtraData
    {
        private string __connectionstring = Connection.SepiNornevel();

        /// <summary>
        /// Adds the row with the id, entity, note and version the caller has set, in the caller's
        /// transaction when one is handed in, else on a connection of its own.
        /// </summary>
        public void InsertData(ViewModelExtraData item, SqlConnection connection = null, DbTransaction transaction = null)
        {
            using var own = connection == null ? new SqlConnection(__connectionstring) : null;
            (connection ?? own).Execute("INSERT INTO [FMK].[ExtraData] ([ExtraDataID], [EntityTypeName], [EntityRef], [Note], [Version]) VALUES (@ExtraDataID, @EntityTypeName, @EntityRef, @Note, @Version)", item, transaction);
        }
    }
}
