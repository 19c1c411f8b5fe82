/*
 * Holds an update helper and delete helpers for GNR tables, each running its SQL through Dapper
 * and keeping exceptions inside the method. UpdatePartyPhoneByPartyPhoneRef changes one
 * PartyPhone's number on the class's shared connection and reports the outcome through
 * ApplicationMessages. RoleBack deletes a Party row by id on that same connection. The static
 * RoolBack opens its own short-lived connection, so it can run without an instance.
 */
namespace LorviVan.Services.GNR;

using Dapper;
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using Microsoft.Extensions.Configuration;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Database;
using Newtonsoft.Json;
using LorviVan.Services.FMK;
using LorviVan.ViewModels.Ixvira;


public class IServicesQuatationRoolBack
{
    /// <summary>
    /// The static connection string is initialized before any instance exists, so this per-instance
    /// connection is built from it. The instance methods share this connection; the static RoolBack
    /// does not use it.
    /// </summary>
    private SqlConnection sql = new SqlConnection(__connectionstring);
    private static string __connectionstring = Connection.SepiNornevel();

    /// <summary>
    /// Returns IsOk true and Code "200" when the UPDATE returns no result set. Every result carries
    /// PartyPhoneId as a string in Object.
    /// </summary>
    public ApplicationMessages UpdatePartyPhoneByPartyPhoneRef(UpdatePartyPhoneByPartyPhoneRef value)
    {
        DateTime now = DateTime.Now;
        try
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            var Line = sf?.GetFileLineNumber();
            var action = sf?.GetMethod()?.Name;

            DynamicParameters dynamicParameters = new DynamicParameters(new UpdatePartyPhoneByPartyPhoneRef
            {
                Phone = value.Phone,
                PartyPhoneId = value.PartyPhoneId,
            });

            var sqlCommand = "UPDATE GNR.PartyPhone SET Phone = @Phone WHERE PartyPhoneId = @PartyPhoneId";

            // ExecuteScalar does not report how many rows changed. An id that matches no
            // PartyPhone therefore still gives a null scalar and the success result.
            var scalar = SqlMapper.ExecuteScalar(sql, sqlCommand, dynamicParameters);
            if (scalar != null)
            {

                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : " + action + " Line: " + Line + " Insert Party " + scalar.ToString(),
                    Code = "",
                    IsOk = false,
                    Object = value.PartyPhoneId.ToString()??""
                };
            }
            return new ApplicationMessages
            {
                ErrorMessage = "Success",
                Code = "200",
                IsOk = true,
                Object = value.PartyPhoneId.ToString()??""
            };

        }
        catch (Exception ex)
        {
            string id = "DELETE FROM [GNR].[PartyPhone] WHERE [PartyPhoneId] = @PartyPhoneId";
            var success2 = SqlMapper.ExecuteScalar(sql, id, new { PartyPhoneId = value.PartyPhoneId.ToString() });
            if (success2 != null)
            {
                string message4 = "Application Error In Delete PartyPhone : " + success2.ToString();

                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error Rollback : InnerException :" + ex.InnerException.Message,
                    Code = "",
                    Object = value.PartyPhoneId.ToString()??"",
                    IsOk = false
                };
            }
            else if (ex.InnerException != null)
            {
                return new ApplicationMessages
                {
                    ErrorMessage = "Application Error : InnerException :" + ex.InnerException.Message,
                    Code = "",
                    Object = value.PartyPhoneId.ToString()??"",
                    IsOk = false
                };
            }
            return new ApplicationMessages
            {
                ErrorMessage = "Application Error : Exception :" + ex.Message,
                Code = "",
                Object = value.PartyPhoneId.ToString()??"",
                IsOk = false
            };
        }
    }

    /// <summary>
    /// Deletes the row of the table whose idColumn is id, to undo an insert. Like RoleBack, it
    /// reports nothing and swallows its errors.
    /// </summary>
    public static void RoolBack(string table, string idColumn, int id)
    {
        try
        {
            // The using declaration disposes this connection when the try block ends, whether or
            // not the delete succeeds.
            using var connection = new SqlConnection(__connectionstring);
            // idColumn is wrapped in brackets, but table is put into the SQL exactly as given, so
            // it must already be a complete name such as "[GNR].[Party]". Only id is sent as a
            // parameter.
            SqlMapper.ExecuteScalar(connection, "DELETE FROM " + table + " WHERE [" + idColumn + "] = @Id", new { Id = id });
        }
        catch (Exception)
        {
        }
    }

    /// <summary>
    /// Deletes the GNR.Party row whose PartyId equals the text of _id, on the shared connection. A
    /// null _id becomes a NULL parameter and matches nothing, and any exception is caught here
    /// rather than passed to the caller.
    /// </summary>
    public void RoleBack(object _id)
    {
        try
        {
            DateTime now = DateTime.Now;
            string id = "DELETE FROM [GNR].[Party] WHERE [PartyId] = @PartyId";
            var success2 = SqlMapper.ExecuteScalar(sql, id, new { PartyId = _id?.ToString() });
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
