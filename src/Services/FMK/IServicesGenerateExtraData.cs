/*
 * Adds a row to FMK.ExtraData that links an entity, given by its type name and reference, to a new
 * ExtraDataID with Version 1, and reports the outcome as an ApplicationMessages. GenerateExtraData
 * uses the class's own connection and takes its id from SettId.GetLastId. It records that id with
 * SettId.Set only after a successful insert, and deletes the row again if a later step throws.
 * GenerateExtraDataTrans does the same insert on a caller's connection and transaction, and leaves
 * any undo to that transaction. RoleBack deletes a row by its ExtraDataID outside any transaction.
 */
namespace LorviVan.Services.FMK;

using Dapper;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Extensions.Configuration;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Database;
using Newtonsoft.Json;
using LorviVan.ViewModels.Ixvira;
using System.Data.Common;
using System.Threading.Tasks;

public class IServicesGenerateExtraData
{
    /// <summary>
    /// Static fields are set before any instance exists, so this initializer already sees the
    /// connection string. Dapper opens this shared connection for each call and closes it again
    /// when it found it closed.
    /// </summary>
    private SqlConnection sql = new SqlConnection(__connectionstring);
    private static string __connectionstring = Connection.SepiNornevel();

    /// <summary>
    /// On success the result has IsOk true, Code "200" and the new ExtraDataID in Object. On an
    /// exception Object holds _newId instead, so a failed result never carries the generated id.
    /// </summary>
    public ApplicationMessages GenerateExtraData(int _newId, string entityTypeName)
    {
        DateTime now = DateTime.Now;
        int id = SettId.GetLastId("FMK.ExtraData", "ExtraDataID");
        bool inserted = false;
        try
        {
            // Frame 0 is this method itself. GetFileLineNumber gives the line of this StackTrace,
            // or 0 when no symbol file is available, and both values only feed the error text
            // below.
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            var Line = sf?.GetFileLineNumber();
            var action = sf?.GetMethod()?.Name;
            DynamicParameters dynamicParameters = new DynamicParameters(new ExtraData
            {
                ExtraDataID = id,
                Version = 1,
                EntityTypeName = entityTypeName,
                EntityRef = _newId,
            });

            var sqlCommand = "INSERT INTO [FMK].[ExtraData] " +
                                    "([ExtraDataID] " +
                                    ",[EntityTypeName] " +
                                    ",[EntityRef] " +
                                    ",[Version] ) VALUES " +
                                    "(@ExtraDataID,@EntityTypeName,@EntityRef,@Version)";

            // An INSERT without SELECT or OUTPUT returns no result set, so ExecuteScalar gives
            // null when it works. Any non-null value is treated as a failure and its text goes
            // into ErrorMessage.
            var scalar = SqlMapper.ExecuteScalar(sql, sqlCommand, dynamicParameters);
            // This is set only once ExecuteScalar has returned, so a throw from the insert itself
            // leaves it false and nothing is deleted. A throw from a later step, such as
            // SettId.Set, makes the catch delete the row just written.
            inserted = true;
            if (scalar != null)
            {

                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : " + action + " Line: " + Line + " Insert Extra Data " + scalar.ToString(),
                    Code = "",
                    IsOk = false,
                    Object = id
                };
            }
            else
            {
                SettId.Set("FMK.ExtraData", "ExtraDataId", id);

                return new ApplicationMessages
                {
                    ErrorMessage = "Success",
                    Code = "200",
                    IsOk = true,
                    Object = id
                };
            }
        }
        catch (Exception ex)
        {
            // Cleanup deletes by the id that was about to be used. It runs only when this call's
            // insert went through.
            string id2 = "DELETE FROM [FMK].[ExtraData] WHERE [ExtraDataID] = @ExtraDataID";
            var success2 = inserted ? SqlMapper.ExecuteScalar(sql, id2, new { ExtraDataID = id.ToString() }) : null;
            if (success2 != null)
            {
                string message4 = "Application Error In Delete ExtraData : " + success2.ToString();

                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error RollBack : InnerException :" + ex.InnerException.Message,
                    Code = "",
                    Object = _newId,
                    IsOk = false
                };
            }
            else if (ex.InnerException != null)
            {
                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : InnerException :" + ex.InnerException.Message,
                    Code = "",
                    Object = _newId,
                    IsOk = false
                };
            }
            return new ApplicationMessages
            {
                ErrorMessage = "Application Error : Exception :" + ex.Message,
                Code = "",
                Object = _newId,
                IsOk = false
            };
        }
    }

    public async Task<ApplicationMessages> GenerateExtraDataTrans
                                        (int _newId, 
                                         string entityTypeName,
                                         SqlConnection _connection,
                                         DbTransaction transaction)
    {
        DateTime now = DateTime.Now;
        // The caller's connection and transaction go into SettId together with a step of 1. Unlike
        // GenerateExtraData, there is no separate SettId.Set call after the insert.
        int id = SettId.GetNextIdAndUpdateTrans("FMK.ExtraData", _connection, transaction, 1);
        try
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            var Line = sf?.GetFileLineNumber();
            var action = sf?.GetMethod()?.Name;
            DynamicParameters dynamicParameters = new DynamicParameters(new ExtraData
            {
                ExtraDataID = id,
                Version = 1,
                EntityTypeName = entityTypeName,
                EntityRef = _newId,
            });

            var sqlCommand = "INSERT INTO [FMK].[ExtraData] " +
                                    "([ExtraDataID] " +
                                    ",[EntityTypeName] " +
                                    ",[EntityRef] " +
                                    ",[Version] ) VALUES " +
                                    "(@ExtraDataID,@EntityTypeName,@EntityRef,@Version)";

            // This runs inside the caller's transaction, so that connection must already be open.
            // The method never commits or rolls back, so on a failure result the caller decides
            // what happens to the transaction.
            var scalar = SqlMapper.ExecuteScalar(_connection, sqlCommand, dynamicParameters, transaction);
            if (scalar != null)
            {

                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : " + action + " Line: " + Line + " Insert Extra Data " + scalar.ToString(),
                    Code = "",
                    IsOk = false,
                    Object = id
                };
            }
            else
            {
                return new ApplicationMessages
                {
                    ErrorMessage = "Success",
                    Code = "200",
                    IsOk = true,
                    Object = id
                };
            }
        }
        catch (Exception ex)
        {
            // No delete is attempted here, unlike in GenerateExtraData; undoing the insert is left
            // to the caller's transaction.
            if (ex.InnerException != null)
            {
                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : InnerException :" + ex.InnerException.Message,
                    Code = "",
                    Object = _newId,
                    IsOk = false
                };
            }
            return new ApplicationMessages
            {
                ErrorMessage = "Application Error : Exception :" + ex.Message,
                Code = "",
                Object = _newId,
                IsOk = false
            };
        }
    }

    /// <summary>
    /// Deletes the FMK.ExtraData row whose ExtraDataID equals the text of _id. A null _id becomes a
    /// NULL parameter, which matches no row. Exceptions are caught here and not passed on, so
    /// callers get no sign of whether a row was removed.
    /// </summary>
    public void RoleBack(object _id)
    {
        try
        {
            DateTime now = DateTime.Now;
            string id = "DELETE FROM [FMK].[ExtraData] WHERE [ExtraDataID] = @ExtraDataID";
            var success2 = SqlMapper.ExecuteScalar(sql, id, new { ExtraDataID = _id?.ToString() });
            if (success2 != null)
            {
                string message4 = "Application Error In Delete PartyPhone : " + success2.ToString();
            }
        }
        catch (Exception e)
        {
            string Serialize = JsonConvert.SerializeObject(new ApplicationMessages
            {
                ErrorMessage = "Application Error Rollback: InnerException :" + e.InnerException?.Message,
                Code = "",
                Object = "Application Error Rollback : Exception :" + e.Message,
                IsOk = false
            }, Formatting.Indented);
        }
    }

}
