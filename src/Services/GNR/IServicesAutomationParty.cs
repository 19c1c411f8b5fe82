/*
 * Reads party-related values through Dapper: the next numeric code for a DL type, whether a title
 * is already used in ACC.DL, and the PartyRef behind an address or phone id. The self-contained
 * methods build their own connection from the shared connection string. The Trans methods run the
 * same code and title queries on a caller's connection and transaction, so the read also sees rows
 * the caller wrote earlier in that transaction. Failures in the code and title checks are rethrown
 * as a plain Exception carrying a single message string.
 */
using Dapper;
using LorviVan.Extensions;
namespace LorviVan.Services.GNR
{
    public class IServicesAutomationParty
    {
        /// <summary>
        /// Read once per instance and used by every method here that builds its own connection.
        /// </summary>
        private string __connectionstring = LorviVan.Database.Connection.SepiNornevel();
        /// <summary>
        /// Returns one more than the largest numeric Code among DL rows of this type that fall
        /// inside a numbering range registered for the party entity. A null StartValue counts as 1
        /// and a null FinishValue as 9999999. For example, codes 10005 and 10012 in range give
        /// "10013". A code inside several ranges is joined more than once, but that leaves MAX
        /// unchanged.
        /// </summary>
        public string GetLastCode(int type)
        {
            try
            {
                // TRY_CAST turns non-numeric codes into NULL, so they drop out of both the range
                // join and MAX; ISNUMERIC filters them as well.
                string codeQuery = "SELECT MAX(TRY_CAST(d.Code AS bigint)) + 1 AS CODE " +
                  "FROM ACC.DL d " +
                  "INNER JOIN FMK.NumberedEntity n ON TRY_CAST(d.Code AS bigint) BETWEEN ISNULL(n.StartValue, 1) AND ISNULL(n.FinishValue, 9999999) " +
                  "WHERE d.Type = @Type " +
                  "AND n.EntityFullName = 'SG.General.PartyManagement.Common.PartyRow' " +
                  "AND ISNUMERIC(d.Code) = 1;";
                using (System.Data.SqlClient.SqlConnection cnn = new System.Data.SqlClient.SqlConnection(__connectionstring))
                {
                    // The fallback applies only when MAX yields NULL, that is, when no qualifying
                    // row exists.
                    return cnn.ExecuteScalar<string>(codeQuery, new { Type = type }) ?? "10000";
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only one message: the inner exception's when
                // present, otherwise the outer one's. The original exception is not attached.
                if (ex.InnerException != null)
                {
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Same query as GetLastCode, but run on the caller's connection inside their transaction.
        /// The connection and transaction stay with the caller.
        /// </summary>
        public string GetLastCodeTrans(int type, System.Data.SqlClient.SqlConnection con, System.Data.Common.DbTransaction transaction)
        {
            try
            {
                string codeQuery = "SELECT MAX(TRY_CAST(d.Code AS bigint)) + 1 AS CODE " +
                      "FROM ACC.DL d " +
                      "INNER JOIN FMK.NumberedEntity n ON TRY_CAST(d.Code AS bigint) BETWEEN ISNULL(n.StartValue, 1) AND ISNULL(n.FinishValue, 9999999) " +
                      "WHERE d.Type = @Type " +
                      "AND n.EntityFullName = 'SG.General.PartyManagement.Common.PartyRow' " +
                      "AND ISNUMERIC(d.Code) = 1;";

                return con.ExecuteScalar<string>(codeQuery, new { Type = type }, transaction: transaction) ?? "10000";
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
        }
        /// <summary>
        /// True when any ACC.DL row has this Title. The EXISTS result is cast to BIT so Dapper maps
        /// it to bool.
        /// </summary>
        public bool GetCheckFullName(string name)
        {
            try
            {
                using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(__connectionstring))
                {
                    var res = conn.QueryFirstOrDefault<bool>(@"SELECT CAST( CASE WHEN EXISTS ( SELECT 1 FROM ACC.DL WHERE [Title] = @Title ) THEN 1 ELSE 0 END AS BIT)", new { Title = name });
                    return res;
                }

            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
        }
        public bool GetCheckFullNameTrans(string name, System.Data.SqlClient.SqlConnection connection, System.Data.Common.DbTransaction transaction)
        {
            try
            {
                // Opens the connection only if it is closed. On success it is left open for the
                // caller; both error branches close it before rethrowing.
                if (connection.State == System.Data.ConnectionState.Closed)
                {
                    connection.Open();
                }
                var res = connection.QueryFirstOrDefault<bool>(@"SELECT CAST( CASE WHEN EXISTS ( SELECT 1 FROM ACC.DL WHERE [Title] = @Title ) THEN 1 ELSE 0 END AS BIT)", new { Title = name }, transaction: transaction);
                return res;
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    connection.Close();
                    throw new Exception("Application Error : " + ex.InnerException.Message);
                }
                else
                {
                    connection.Close();
                    throw new Exception("Application Error : " + ex.Message);
                }
            }
        }
        /// <summary>
        /// Returns the address row's PartyRef. It returns 0 when no row matches, since
        /// QueryFirstOrDefault&lt;int&gt; then yields 0, and also when the stored value is not
        /// positive. Dapper opens and closes the closed connection around the query.
        /// </summary>
        public int GetPartyRefByPartyAddressId(int partyAddressId)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(__connectionstring);
            string queryCheckPartyPhone = "SELECT PartyRef FROM GNR.PartyAddress WHERE (PartyAddressId = @PartyAddressId)";
            var check = conn.QueryFirstOrDefault<int>(queryCheckPartyPhone, new { PartyAddressId = partyAddressId });
            if (check > 0)
            {
                return check;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// A missing row or a NULL PartyRef gives null. The lifted comparison null &gt; 0 is false,
        /// so null ends up as 0, as do non-positive values. The result is int? but is never null.
        /// </summary>
        public int? GetPartysRefByPartyPhoneId(int partyPhoneId)
        {
            System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(__connectionstring);
            string queryCheckPartyPhone = "SELECT PartyRef FROM GNR.PartyPhone WHERE (PartyPhoneId = @PartyPhoneId)";
            var check = conn.QueryFirstOrDefault<int?>(queryCheckPartyPhone, new { PartyPhoneId = partyPhoneId });
            return check > 0 ? check : 0;
        }
    }
}
