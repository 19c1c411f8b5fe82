/*
 * Inserts one address row into GNR.PartyAddress for a given party and can delete it again by id.
 * GeneratePartyAddress runs alone: it opens this instance's connection, starts its own
 * transaction, and commits or rolls back before closing. GeneratePartyAddressTrans runs inside a
 * connection and transaction the caller passes in, and leaves commit and rollback to that caller.
 * Both reject a blank address, take a new id from SettId, fill the parameters, and take the SQL
 * text from GenericDapperRepository.InsertAsync. Each result is an ApplicationMessages with the
 * new id in Object, even when the insert fails. RoleBack removes a row by its id.
 */
using LorviVan.Extensions;
using LorviVan.ViewModels.Ixvira;
using LorviVan.Model.DTO;
using Dapper;
using LorviVan.Model.Nornevel;
using System.Data.SqlClient;
using System.Data;
using System.Data.Common;

namespace LorviVan.Services.GNR
{
    /// <summary>
    /// The sql field holds one SqlConnection per instance, shared by GeneratePartyAddress and
    /// RoleBack. GeneratePartyAddress opens and closes it on each call, so calls on one instance
    /// should not overlap.
    /// </summary>
    public class IServicesGeneratePartyAddress
    {
        private static string __connectionstring = Database.Connection.SepiNornevel();
        private SqlConnection sql = new SqlConnection(__connectionstring);
        public async Task<ApplicationMessages> GeneratePartyAddress(GeneratePartyPartyPhonePartyAddress value, int _partyRef, int ismain)
        {


            // The connection is opened only when it is Closed; any other state is used as it is.
            if (sql.State is ConnectionState.Closed)
            {
                await sql.OpenAsync();
            }
            var transaction = sql.BeginTransaction();
            var generic = new GenericDapperRepository(__connectionstring);


            // The id comes from SettId outside the transaction begun above, so a rollback below
            // does not undo it. The id is still returned in Object on every failure path.
            int _newId = SettId.GetNextIdAndUpdate("GNR.PartyAddress", 1);

            try
            {
                #region validation


                // The literal strings "null" and "NULL" count as missing, as do empty and null;
                // whitespace such as " " passes. The rollback and close leave the connection
                // closed, so the next call on this instance starts clean.
                if (value.Address == "null" || value.Address == "" || value.Address == "NULL" || value.Address == null)
                {
                    await transaction.RollbackAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Address Required",
                        Object = _newId,
                        Code = "",
                        IsOk = false
                    };
                }
                #endregion

                #region insertData

                // Type is always 6 and Version always 1. The same Address text goes into both
                // Address and Adress_En, and Title is fixed text.
                var dynamicPartyAddress = new Dapper.DynamicParameters(new VMPartyAddressInsert()
                {
                    Version = 1,
                    Type = 6, // همیشه مقدارش برابر 6 است
                    PartyRef = _partyRef,
                    IsMain = ismain,
                    Address = value.Address ?? "",
                    Adress_En = value.Address ?? "",
                    PartyAddressId = _newId,
                    LocationRef = value.LocationRef,
                    ZipCode = value.ZipCode,
                    Title = "این آدرس توسط وب سرویس ذخیره شده است"
                });
                var generic_party_view = new DataModelPartyAddress();
                // InsertAsync gets an empty DataModelPartyAddress, and its result is used as the
                // command text. All values come from dynamicPartyAddress, so the parameter names
                // in that text must match the VMPartyAddressInsert property names.
                var insert_party = await generic.InsertAsync("GNR.PartyAddress", generic_party_view);
                var sqlCommanPartyAddress = insert_party;
                var resuladdress = await sql.ExecuteAsync(sqlCommanPartyAddress, dynamicPartyAddress, transaction);

                #endregion

                // ExecuteAsync returns the affected row count. One inserted row gives 1 and
                // commits. A count of 0 rolls back and is put in the message, e.g. "Application
                // Error : 0".
                if (resuladdress > 0)
                {
                    await transaction.CommitAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Success",
                        Code = "200",
                        IsOk = true,
                        Object = _newId
                    };
                }
                else
                {
                    await transaction.RollbackAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : " + resuladdress.ToString(),
                        Object = _newId,
                        Code = "",
                        IsOk = false
                    };

                }

            }
            catch (Exception e)
            {
                // The catch closes the connection without an explicit rollback; SqlClient rolls
                // back a pending local transaction when its connection closes.
                await sql.CloseAsync();
                // When there is an inner exception, only its message is reported and the outer
                // message is dropped.
                if (e.InnerException != null)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }
                else
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Exception :" + e.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }

            }
        }
        /// <summary>
        /// Uses the caller's connection and transaction and never commits, rolls back or closes
        /// them. The caller reads IsOk and decides what to do with the transaction.
        /// </summary>
        public async Task<ApplicationMessages> GeneratePartyAddressTrans(GeneratePartyPartyPhonePartyAddress value, int _partyRef, int ismain, SqlConnection connection, DbTransaction transaction)
        {

            if (connection.State is ConnectionState.Closed)
            {
                await connection.OpenAsync();
            }
            // The repository is built from the configured connection string rather than from
            // connection. Only its generated text is used, and execution goes through connection.
            var generic = new GenericDapperRepository(__connectionstring);


            // The id allocation gets the caller's connection and transaction, so it runs inside
            // that transaction.
            int _newId = SettId.GetNextIdAndUpdateTrans("GNR.PartyAddress", connection, transaction, 1);

            try
            {
                #region validation


                // Uses the same blank-address rule as GeneratePartyAddress but returns without
                // touching the transaction, even though an id has already been allocated in it.
                if (value.Address == "null" || value.Address == "" || value.Address == "NULL" || value.Address == null)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Address Required",
                        Object = _newId,
                        Code = "",
                        IsOk = false
                    };
                }
                #endregion

                #region insertData

                var dynamicPartyAddress = new Dapper.DynamicParameters(new VMPartyAddressInsert()
                {
                    Version = 1,
                    Type = 6, // همیشه مقدارش برابر 6 است
                    PartyRef = _partyRef,
                    IsMain = ismain,
                    Address = value.Address ?? "",
                    Adress_En = value.Address ?? "",
                    PartyAddressId = _newId,
                    LocationRef = value.LocationRef,
                    ZipCode = value.ZipCode,
                    Title = "این آدرس توسط وب سرویس ذخیره شده است"
                });
                var generic_party_view = new DataModelPartyAddress();
                var insert_party = await generic.InsertAsync("GNR.PartyAddress", generic_party_view);
                var sqlCommanPartyAddress = insert_party;
                var resuladdress = await connection.ExecuteAsync(sqlCommanPartyAddress, dynamicPartyAddress, transaction);

                #endregion

                // Both success and failure leave the caller's transaction open.
                if (resuladdress > 0)
                {

                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Success",
                        Code = "200",
                        IsOk = true,
                        Object = _newId
                    };
                }
                else
                {

                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : " + resuladdress.ToString(),
                        Object = _newId,
                        Code = "",
                        IsOk = false
                    };

                }

            }
            catch (Exception e)
            {

                // Exceptions become a failed message instead of being rethrown, so the caller's
                // transaction is still open and the caller must roll it back when IsOk is false.
                if (e.InnerException != null)
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }
                else
                {
                    return new ApplicationMessages()
                    {
                        ErrorMessage = "Application Error : Exception :" + e.Message,
                        Code = "",
                        Object = _newId,
                        IsOk = false
                    };
                }

            }
        }
        /// <summary>
        /// Deletes the address row with the given id through the instance connection; Dapper opens
        /// that connection if it is closed. A null _id gives a null parameter, which matches no
        /// row.
        /// </summary>
        public void RoleBack(object _id)
        {
            try
            {
                var sql_preBuy = "DELETE FROM [GNR].[PartyAddress] WHERE [PartyAddressId] = @PartyAddressId";
                // ExecuteScalar reads the first column of the first result row. A DELETE alone
                // returns no rows, so resultPer is null after a normal delete.
                var resultPer = Dapper.SqlMapper.ExecuteScalar<object>(sql, sql_preBuy, new { PartyAddressId = _id?.ToString() });
                if (resultPer is not null)
                {
                    var extepio = "Application Error In Delete PartyPhone : " + resultPer;
                }


            }
            catch (Exception ex)
            {
                // The exception is caught and not rethrown, so the caller gets no sign that the
                // delete failed.
                var error = new ApplicationMessages()
                {
                    ErrorMessage = "Application Error Rollback: InnerException :" + ex.InnerException?.Message,
                    Code = "",
                    Object = "Application Error Rollback : Exception :" + ex.Message,
                    IsOk = false
                };
                _ = Newtonsoft.Json.JsonConvert.SerializeObject(error, Newtonsoft.Json.Formatting.Indented);

            }

        }
    }
}
