/*
 * Creates rows in the ACC.DL table, either inside a connection and transaction the caller owns
 * (GenerateDLTrans) or inside one it opens, commits and closes itself (GenerateDL), and deletes
 * such a row by id (RoleBack). Both creating methods first get a new id from
 * SettId.GetNextIdAndUpdateTrans, then fetch a fallback code through the shared automation-party
 * service, build the title from family and name, and insert with Dapper. The result comes back as
 * an ApplicationMessages: on success ErrorMessage holds the code that was stored and Object holds
 * the new id.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.Services.GNR;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace LorviVan.Services.ACC
{
    /// <summary>
    /// Holds one IServicesAutomationParty instance, and all three methods work on the same ACC.DL
    /// table and columns.
    /// </summary>
    public class IServicesGenerateDL
    {
        /// <summary>
        /// Created with each instance of this class. Both creating methods pass it their own
        /// connection and transaction, so the code lookup runs in the same transaction as the
        /// insert.
        /// </summary>
        private IServicesAutomationParty _servicesAutomation = new IServicesAutomationParty();

        /// <summary>
        /// Works inside the caller's connection and transaction and never commits, rolls back or
        /// closes them. The caller decides, from IsOk, whether to commit or roll back.
        /// </summary>
        public async Task<ApplicationMessages> GenerateDLTrans(ConfigNornevelConfiguration config, string name, string code, string phone, SqlConnection _connection, DbTransaction transaction, string family = "")
        {
            // One timestamp feeds both CreationDate and LastModificationDate, so a new row's two
            // dates are equal.
            DateTime TransNow = DateTime.Now;
            // Reserved before the try, so an exception here reaches the caller as an exception.
            // Once this line succeeds, the catch block can report the reserved id in Object.
            int _newdlId = LorviVan.Extensions.SettId.GetNextIdAndUpdateTrans("ACC.DL", _connection, transaction);
            try
            {
                // These exact placeholder strings count as no code. For example "string" becomes
                // null and the fetched code is used. Other spellings such as "Null" or two spaces
                // are kept as given.
                if (code is "" or " " or "string" or "NULL" or "null" or "STRING")
                {
                    code = null;
                }

                // Always fetched, even when the caller gave a code. It is only used when code is
                // null after the placeholder check above.
                string codeResult = _servicesAutomation.GetLastCodeTrans(2, _connection, transaction);

                // An exact, case-sensitive match. Any other value, including null, takes the
                // branch that leaves the phone out of the title.
                if (config.ConfigTypeParty == "NameFamilyPhone")
                {
                    // The title is family, a space, name and then the phone in parentheses. For
                    // example family "A", name "B", phone "123" gives "A B(123)". With the default
                    // empty family it is " B(123)", with a leading space.
                    var param = new DataModelDL
                    {
                        DLId = _newdlId,
                        Code = code ?? codeResult,
                        Title = family + " " + name + "(" + phone + ")",
                        Title_En = family + " " + name + "(" + phone + ")",
                        Type = 2,
                        Version = 1,
                        CreationDate = TransNow,
                        LastModificationDate = TransNow,
                        Creator = config.DefaultUserRef,
                        LastModifier = config.DefaultUserRef,
                        IsActive = true
                    };

                    // Dapper turns each property of the model into a parameter of the same name,
                    // matching the @ names in the SQL.
                    DynamicParameters _DynamicParameters = new DynamicParameters(param);
                    var sql = @"INSERT INTO [ACC].[DL] ([DLId] ,[Code] ,[Title] ,[Title_En] ,[Type] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[IsActive]) VALUES (@DLId ,@Code ,@Title ,@Title_En ,@Type ,@Version ,@Creator ,@CreationDate ,@LastModifier ,@LastModificationDate ,@IsActive)";

                    // Passing the caller's transaction puts the insert into that unit of work.
                    // ExecuteAsync returns the number of affected rows.
                    var res = await _connection.ExecuteAsync(sql, _DynamicParameters, transaction);

                    int r = res;
                    // Zero affected rows counts as a failure. Object then carries that count, not
                    // the reserved id.
                    if (r > 0)
                    {
                        // On success ErrorMessage carries the code actually written, which is
                        // either the caller's code or the fetched one.
                        return new ApplicationMessages { ErrorMessage = code ?? codeResult, Code = "200", IsOk = true, Object = _newdlId };
                    }
                    else
                    {
                        return new ApplicationMessages { ErrorMessage = "Application Error : Not Insert DL", Code = "404", IsOk = false, Object = r };
                    }
                    //end config.ConfigTypeParty == "NameFamilyPhone"
                }
                else
                {
                    // Same row as the other branch, but the title has no phone. Family "A" and
                    // name "B" give "A B".
                    var param = new DataModelDL
                    {
                        DLId = _newdlId,
                        Code = code ?? codeResult,
                        Title = family + " " + name,
                        Title_En = family + " " + name,
                        Type = 2,
                        Version = 1,
                        CreationDate = TransNow,
                        LastModificationDate = TransNow,
                        Creator = config.DefaultUserRef,
                        LastModifier = config.DefaultUserRef,
                        IsActive = true
                    };

                    DynamicParameters _DynamicParameters = new DynamicParameters(param);
                    var sql = @"INSERT INTO [ACC].[DL] ([DLId] ,[Code] ,[Title] ,[Title_En] ,[Type] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[IsActive]) VALUES (@DLId ,@Code ,@Title ,@Title_En ,@Type ,@Version ,@Creator ,@CreationDate ,@LastModifier ,@LastModificationDate ,@IsActive)";

                    var res = await _connection.ExecuteAsync(sql, _DynamicParameters, transaction);

                    int r = res;
                    if (r > 0)
                    {
                        return new ApplicationMessages { ErrorMessage = code ?? codeResult, Code = "200", IsOk = true, Object = _newdlId };
                    }
                    else
                    {
                        return new ApplicationMessages { ErrorMessage = "Application Error : Not Insert DL", Code = "404", IsOk = false, Object = r };
                    }
                    //end config.ConfigTypeParty != "NameFamilyPhone"
                }
                //end try

            }
            catch (Exception d)
            {
                // The inner exception's message is used when there is one. The empty Code tells an
                // exception apart from the "404" returned when no row was inserted.
                if (d.InnerException != null)
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : InnerException :" + d.InnerException.Message, Code = "", Object = _newdlId, IsOk = false };
                }
                else
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : Exception :" + d.Message, Code = "", Object = _newdlId, IsOk = false };
                }
            }

        }
        /// <summary>
        /// Self-contained version: opens its own connection from Connection.SepiNornevel, runs the
        /// id reservation, code lookup and insert in one new transaction, then commits on success
        /// or rolls back otherwise.
        /// </summary>
        public async Task<ApplicationMessages> GenerateDL(ConfigNornevelConfiguration config, string name, string code, string phone, string family = "")
        {

            DateTime TransNow = DateTime.Now;
            // await using disposes the connection when the method leaves, on every path.
            await using var _connection = new SqlConnection(Connection.SepiNornevel());
            await _connection.OpenAsync();
            // The transaction is opened before the id is reserved, so the id call and the insert
            // get the same transaction.
            await using var transaction = await _connection.BeginTransactionAsync();
            // This call sits outside the try, so an exception here skips the rollback in the
            // catch. The await using declarations still dispose the transaction and the
            // connection.
            int _newdlId = LorviVan.Extensions.SettId.GetNextIdAndUpdateTrans("ACC.DL", _connection, transaction);
            try
            {
                if (code is "" or " " or "string" or "NULL" or "null" or "STRING")
                {
                    code = null;
                }

                string codeResult = _servicesAutomation.GetLastCodeTrans(2, _connection, transaction);

                if (config.ConfigTypeParty == "NameFamilyPhone")
                {
                    var param = new DataModelDL
                    {
                        DLId = _newdlId,
                        Code = code ?? codeResult,
                        Title = family + " " + name + "(" + phone + ")",
                        Title_En = family + " " + name + "(" + phone + ")",
                        Type = 2,
                        Version = 1,
                        CreationDate = TransNow,
                        LastModificationDate = TransNow,
                        Creator = config.DefaultUserRef,
                        LastModifier = config.DefaultUserRef,
                        IsActive = true
                    };

                    DynamicParameters _DynamicParameters = new DynamicParameters(param);
                    // The statement ends with a SELECT, but ExecuteAsync still returns the
                    // affected-row count. The id reported on success is _newdlId, not a value read
                    // back from the query.
                    var sql = @"INSERT INTO [ACC].[DL] ([DLId] ,[Code] ,[Title] ,[Title_En] ,[Type] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[IsActive]) VALUES (@DLId ,@Code ,@Title ,@Title_En ,@Type ,@Version ,@Creator ,@CreationDate ,@LastModifier ,@LastModificationDate ,@IsActive); SELECT CAST(SCOPE_IDENTITY() as int);";

                    var res = await _connection.ExecuteAsync(sql, _DynamicParameters, transaction);

                    int r = res;
                    if (r > 0)
                    {
                        // Commits before closing, so the reserved id and the new row become
                        // durable together before the success message is returned.
                        await transaction.CommitAsync();
                        await _connection.CloseAsync();
                        return new ApplicationMessages { ErrorMessage = code ?? codeResult, Code = "200", IsOk = true, Object = _newdlId };
                    }
                    else
                    {
                        // A zero-row insert discards everything done in this transaction,
                        // including whatever the id reservation did through it.
                        await transaction.RollbackAsync();
                        await _connection.CloseAsync();
                        return new ApplicationMessages { ErrorMessage = "Application Error : Not Insert DL", Code = "404", IsOk = false, Object = r };
                    }
                    //end config.ConfigTypeParty == "NameFamilyPhone"
                }
                else
                {
                    var param = new DataModelDL
                    {
                        DLId = _newdlId,
                        Code = code ?? codeResult,
                        Title = family + " " + name,
                        Title_En = family + " " + name,
                        Type = 2,
                        Version = 1,
                        CreationDate = TransNow,
                        LastModificationDate = TransNow,
                        Creator = config.DefaultUserRef,
                        LastModifier = config.DefaultUserRef,
                        IsActive = true
                    };

                    DynamicParameters _DynamicParameters = new DynamicParameters(param);
                    var sql = @"INSERT INTO [ACC].[DL] ([DLId] ,[Code] ,[Title] ,[Title_En] ,[Type] ,[Version] ,[Creator] ,[CreationDate] ,[LastModifier] ,[LastModificationDate] ,[IsActive]) VALUES (@DLId ,@Code ,@Title ,@Title_En ,@Type ,@Version ,@Creator ,@CreationDate ,@LastModifier ,@LastModificationDate ,@IsActive); SELECT CAST(SCOPE_IDENTITY() as int);";

                    var res = await _connection.ExecuteAsync(sql, _DynamicParameters, transaction);

                    int r = res;
                    if (r > 0)
                    {
                        await transaction.CommitAsync();
                        await _connection.CloseAsync();
                        return new ApplicationMessages { ErrorMessage = code ?? codeResult, Code = "200", IsOk = true, Object = _newdlId };
                    }
                    else
                    {
                        await transaction.RollbackAsync();
                        await _connection.CloseAsync();
                        return new ApplicationMessages { ErrorMessage = "Application Error : Not Insert DL", Code = "404", IsOk = false, Object = r };
                    }
                    //end config.ConfigTypeParty != "NameFamilyPhone"
                }
                //end try

            }
            catch (Exception ex)
            {
                // Any exception inside the try rolls back the whole transaction. The connection is
                // then closed and the error is turned into a message instead of being rethrown.
                await transaction.RollbackAsync();
                await _connection.CloseAsync();
                if (ex.InnerException != null)
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : InnerException :" + ex.InnerException.Message, Code = "", Object = _newdlId, IsOk = false };
                }
                else
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : Exception :" + ex.Message, Code = "", Object = _newdlId, IsOk = false };
                }
            }
            finally
            {
                // Runs after every return in the try and the catch, so the connection is disposed
                // on each of those paths.
                if (_connection != null)
                {
                    await _connection.DisposeAsync();
                }
            }
        }
        /// <summary>
        /// Deletes the ACC.DL row whose DLId equals the given id. It uses a new connection with no
        /// transaction and returns nothing, and it catches every exception, so a failed delete is
        /// not reported to the caller.
        /// </summary>
        public void RoleBack(object _newdlId)
        {
            try
            {
                var _connection = new SqlConnection(Connection.SepiNornevel());
                DateTime TransNow = DateTime.Now;
                var sql = @"DELETE FROM [ACC].[DL] WHERE [DLId] = @DLId";
                // Dapper opens a closed connection for the call. A DELETE returns no result set,
                // so the scalar result is normally null.
                var res = _connection.ExecuteScalar<object>(sql, new { DLId = _newdlId });
                if (res != null)
                {
                    string resFinall = "Application Error In Delete DLId : " + res;
                }
                //end try
            }
            catch (Exception ex)
            {

                // The ?. on InnerException keeps a missing inner exception from throwing again
                // while the message is built.
                var ApplicationMessagesObject = new ApplicationMessages { ErrorMessage = "Application Error Rollback: InnerException :" + ex.InnerException?.Message, Code = "", Object = "Application Error Rollback : Exception :" + ex.Message, IsOk = false };
                string json = Newtonsoft.Json.JsonConvert.SerializeObject(ApplicationMessagesObject, Newtonsoft.Json.Formatting.Indented);

            }
        }
    }
}
