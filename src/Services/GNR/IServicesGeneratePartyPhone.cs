/*
 * Inserts one GNR.PartyPhone row for a party, marked main with Type 2 and Version 1, and reports
 * errors from the insert step as an ApplicationMessages result. The new PartyPhoneId comes from
 * SettId before the insert. GenericDapperRepository.InsertAsync supplies the SQL text, while the
 * values are bound separately from a populated DataModelPartyPhone. GeneratePartyPhone uses its
 * own connection and transaction and commits or rolls back itself. GeneratePartyPhoneTrans joins a
 * caller's connection and transaction and leaves commit, rollback and closing to the caller.
 */
using Dapper;
using LorviVan.Extensions;
using LorviVan.Model.DTO;
using LorviVan.ViewModels.Ixvira;
using System.Data.Common;
namespace LorviVan.Services.GNR
{
    public class IServicesGeneratePartyPhone
    {
        /// <summary>
        /// Static, so it is read once and shared by all instances.
        /// </summary>
        private static string __connectionstring = LorviVan.Database.Connection.SepiNornevel();
        public async Task<ApplicationMessages> GeneratePartyPhone(GenerateParty value, int _partyRef)
        {
            System.Data.SqlClient.SqlConnection sql = new System.Data.SqlClient.SqlConnection(__connectionstring);
            GenericDapperRepository generic = new GenericDapperRepository(__connectionstring);
            await sql.OpenAsync();
            var transaction = sql.BeginTransaction();
            // The id is drawn before the try block and is not handed this method's transaction.
            // Every result, including failures, carries it in Object.
            int _newIdPhone = SettId.GetNextIdAndUpdate("GNR.PartyPhone", 1);
            try
            {
                // The populated model supplies the parameter values. The empty instance created
                // below is used only to build the statement through InsertAsync.
                DynamicParameters dynamicPartyPhone = new DynamicParameters(new DataModelPartyPhone
                {
                    Type = 2,
                    Version = 1,
                    IsMain = 1,
                    PartyPhoneId = _newIdPhone,
                    PartyRef = _partyRef,
                    Phone = value.Phone,
                });
                DataModelPartyPhone DataModelPartyPhone = new DataModelPartyPhone();
                string queryPartyPhone = await generic.InsertAsync("GNR.PartyPhone", DataModelPartyPhone);
                var resPartyPhone = await sql.ExecuteAsync(queryPartyPhone, dynamicPartyPhone, transaction);
                // A positive affected-row count commits. Zero rows rolls back, and the count is
                // placed in the error text.
                if (resPartyPhone > 0)
                {
                    await transaction.CommitAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages { ErrorMessage = "Success", Code = "200", IsOk = true, Object = _newIdPhone };
                }
                else
                {
                    await transaction.RollbackAsync();
                    await sql.CloseAsync();
                    return new ApplicationMessages { ErrorMessage = "Application Error :  Insert PartyPhone " + resPartyPhone.ToString(), Code = "", IsOk = false, Object = _newIdPhone };
                }
            }
            catch (Exception e)
            {
                // Rollback and close run first. The caller then gets a failure result instead of
                // the exception, with the inner message when present.
                await transaction.RollbackAsync();
                await sql.CloseAsync();

                if (e.InnerException != null)
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message, Code = "", Object = _newIdPhone, IsOk = false };
                }
                else
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : Exception :" + e.Message, Code = "", Object = _newIdPhone, IsOk = false };
                }
            }
        }

        /// <summary>
        /// Opens the connection only when it is closed. It draws the id through SettId with the
        /// same connection and transaction, so the id update joins the caller's unit of work.
        /// </summary>
        public async Task<ApplicationMessages> GeneratePartyPhoneTrans(GenerateParty value, int _partyRef, System.Data.SqlClient.SqlConnection connection, DbTransaction transaction)
        {
            GenericDapperRepository generic = new GenericDapperRepository(__connectionstring);
            if (connection.State == System.Data.ConnectionState.Closed)
            {
                await connection.OpenAsync();
            }
            int _newIdPhone = SettId.GetNextIdAndUpdateTrans("GNR.PartyPhone", connection, transaction, 1);
            try
            {
                DynamicParameters dynamicPartyPhone = new DynamicParameters(new DataModelPartyPhone
                {
                    Type = 2,
                    Version = 1,
                    IsMain = 1,
                    PartyPhoneId = _newIdPhone,
                    PartyRef = _partyRef,
                    Phone = value.Phone,
                });
                DataModelPartyPhone DataModelPartyPhone = new DataModelPartyPhone();
                string queryPartyPhone = await generic.InsertAsync("GNR.PartyPhone", DataModelPartyPhone);
                int resPartyPhone = await connection.ExecuteAsync(queryPartyPhone, dynamicPartyPhone, transaction);
                if (resPartyPhone > 0)
                {
                    return new ApplicationMessages { ErrorMessage = "Success", Code = "200", IsOk = true, Object = _newIdPhone };
                }
                else
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error :  Insert PartyPhone " + resPartyPhone.ToString(), Code = "", IsOk = false, Object = _newIdPhone };
                }
            }
            catch (Exception e)
            {
                // Failures are returned, not thrown, and the transaction is left untouched. The
                // caller must check IsOk before committing or rolling back.
                if (e.InnerException != null)
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : InnerException :" + e.InnerException.Message, Code = "", Object = _newIdPhone, IsOk = false };
                }
                else
                {
                    return new ApplicationMessages { ErrorMessage = "Application Error : Exception :" + e.Message, Code = "", Object = _newIdPhone, IsOk = false };
                }
            }
        }
    }
}
