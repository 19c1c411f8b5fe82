/*
 * Updates one party, found through the code of its linked ledger (DL) row, together with its
 * address, phone and ledger title. The method reads the first joined row for the party and checks
 * the request fields. It then builds a Dapper parameter set that starts from the stored values and
 * is overlaid with converted request values. The address, phone, party and ledger steps share one
 * connection and transaction, and the address and phone steps can pass both to generator services
 * that insert new rows. Bad input and service errors come back as "Application Error" strings,
 * success comes back as "Success", and exceptions are rethrown with a prefixed message.
 */
using Dapper;
using Microsoft.VisualBasic;
using PuppeteerSharp;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.Services.GNR;
using SmsIrRestfulNetCore;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        /// <summary>
        /// Returns a status string rather than throwing for bad input, so callers must compare the
        /// result with "Success" to know the update was committed.
        /// </summary>
        public async Task<string> UpdateCleanPartyPartyPhonePartyAddressByCode(ViewModels.Ixvira.UpdateCleanPartyPartyPhonePartyAddressByCode value)
        {
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
            // Frame 0 is the frame of this method, so these values describe its own line, name and
            // reflected type; GetFileLineNumber gives 0 when no symbol information is available.
            System.Diagnostics.StackFrame currentFrame = stackTrace.GetFrame(0);
            int? LineNumber = currentFrame?.GetFileLineNumber();
            string? MethodName = currentFrame?.GetMethod()?.Name;
            Type? ClassType = currentFrame?.GetMethod()?.ReflectedType;
            try
            {
                #region Validation 

                // The literal words "NULL" and "null" count as a missing code, so a client that
                // sends the word null gets the same error as one that sends nothing.
                if (value.Code == null || value.Code == "" || value.Code == "NULL" || value.Code == "null")
                    return "Application Error : Code Required";



                #endregion Validation 

                using SqlConnection Conn = new SqlConnection(this.__connectionstring);
                // The LEFT JOINs can give several rows for one party, one for each address and
                // phone pair, so two addresses and three phones give six rows, and only the first
                // is used. Because the WHERE filters on ACC.DL.Code, a party with no matching DL
                // row is not found.
                string query = @"SELECT GNR.Party.PartyId, GNR.Party.Name, GNR.Party.LastName, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, GNR.PartyAddress.PartyAddressId, GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.Phone, ACC.DL.Code, ACC.DL.Title, ACC.DL.Title_En, GNR.Party.DLRef FROM GNR.Party LEFT JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where ACC.DL.Code = @Code";
                var ls = Conn.QueryFirstOrDefault<ViewModels.Ixvira.SelectCleanPartyPartyPhonePartyAddress>(query, new { Code = value.Code });
                if (ls != null)
                {
                    // This copy of the stored row is the template for the party update, so columns
                    // the request leaves empty keep their stored values.
                    ViewModels.Ixvira.SelectCleanPartyPartyPhonePartyAddress select = new()
                    {
                        ZipCode = ls.ZipCode,
                        Type = ls.Type,
                        EconomicCode = ls.EconomicCode,
                        IdentificationCode = ls.IdentificationCode,
                        Code = ls.Code,
                        RegistrationCode = ls.RegistrationCode,
                        Name = ls.Name,
                        LastName = ls.LastName,
                        LocationRef = ls.LocationRef,
                        Phone = ls.Phone,
                        Address = ls.Address,
                        PartyId = ls.PartyId,
                        PartyPhoneId = ls.PartyPhoneId,
                        PartyAddressId = ls.PartyAddressId
                    };
                    // Values added by name below replace the template's properties of the same
                    // name, so only the fields present in the request change.
                    DynamicParameters parameters = new DynamicParameters(select);
                    #region Party
                    // These checks run after the lookup, so an unknown code returns "Party Not
                    // Found" even when other fields are invalid. Type must be exactly 1 or 2: a 0
                    // fails this check and a 3 fails the range check.
                    if (value.Type == 0 || value.Type == null)
                        return "Application Error : Type Is Not Null or Zero";
                    if (value.Type > 2 || value.Type < 1)
                        return "Application Error : Type Range 1 or 2 ";

                    if (value.Name == "" || value.Name == null || value.Name == "null" || value.Name == "NULL")
                        return "Application Error : Name Is Null or Empty";
                    // Lengths are checked on the raw request text, before the Arabic conversion
                    // below. A 251-character name is rejected with 250 in the message.
                    if (value.Name?.Length > 250)
                        return "Application Error : Max Lenght Name : " + 250.ToString();
                    if (value.LastName?.Length > 250)
                        return "Application Error : Max Length LastName : " + 250.ToString();
                    if (value.IdentificationCode?.Length > 40)
                        return "Application Error : Max Length IdentificationCode : " + 40.ToString();
                    if (value.EconomicCode?.Length > 40)
                        return "Application Error : Max Length EconomicCode : " + 40.ToString();
                    if (value.RegistrationCode?.Length > 40)
                        return "Application Error : Max Lenght RegistrationCode : " + 40.ToString();
                    // Each field passes through ArabicConvertor before it is stored, and empty
                    // fields are skipped so the template value stays.
                    if (!string.IsNullOrEmpty(value.Name))
                        parameters.Add("@Name", LanguageConvertor.ArabicConvertor(value.Name));
                    if (!string.IsNullOrEmpty(value.LastName))
                        parameters.Add("@LastName", LanguageConvertor.ArabicConvertor(value.LastName));
                    if (!string.IsNullOrEmpty(value.EconomicCode))
                        parameters.Add("@EconomicCode", LanguageConvertor.ArabicConvertor(value.EconomicCode));
                    if (!string.IsNullOrEmpty(value.RegistrationCode))
                        parameters.Add("@RegistrationCode", LanguageConvertor.ArabicConvertor(value.RegistrationCode));
                    if (!string.IsNullOrEmpty(value.IdentificationCode))
                        parameters.Add("@IdentificationCode", LanguageConvertor.ArabicConvertor(value.IdentificationCode));
                    #endregion
                    // The address, phone, party and DL changes below run in one transaction, so a
                    // failed step leaves the party as it was.
                    Conn.Open();
                    // Any return before Commit disposes this transaction through the using
                    // declaration, which rolls back the steps already run.
                    using var transaction = Conn.BeginTransaction();
                    #region Addreess

                    if (!string.IsNullOrEmpty(value.Address))
                    {
                        // Only the first address row of the party is read, and it decides between
                        // an update and an insert.
                        var queryPartyAddress = "SELECT * FROM GNR.PartyAddress WHERE PartyRef = '" + ls.PartyId + "'";
                        var PartyAddress = Conn.QueryFirstOrDefault<VMPartyAddress>(queryPartyAddress, null, transaction);
                        if (PartyAddress != null)
                        {
                            // Address and Adress_En both get the same converted text. ZipCode and
                            // LocationRef come from the request, and a null in the request keeps
                            // the stored value of each row.
                            var param = new DynamicParameters(new VMPartyAddressInsert
                            {
                                Address = LanguageConvertor.ArabicConvertor(value.Address) ?? "",
                                Adress_En = LanguageConvertor.ArabicConvertor(value.Address) ?? "",
                                LocationRef = value.LocationRef,
                                ZipCode = value.ZipCode
                            });


                            // The WHERE on PartyRef updates every address row of the party, not
                            // only the one read above.
                            var query2 = "UPDATE GNR.PartyAddress SET Address = @Address ,LocationRef = COALESCE(@LocationRef, LocationRef) ,ZipCode = COALESCE(@ZipCode, ZipCode) ,Adress_En = @Adress_En WHERE PartyRef = '" + ls.PartyId + "'";
                            var Id2 = Conn.ExecuteScalar(query2, param, transaction);
                        }
                        else
                        {
                            // When the party has no address row, the service inserts one on the
                            // same connection and transaction. It receives the raw request
                            // address, not the converted text.
                            IServicesGeneratePartyAddress servicesGeneratePartyAddress = new();
                            ViewModels.Ixvira.GeneratePartyPartyPhonePartyAddress generate = new()
                            {
                                Type = 6
                            };
                            generate.Address = value.Address ?? "";
                            generate.LocationRef = value.LocationRef;
                            generate.ZipCode = value.ZipCode;
                            var rs = await servicesGeneratePartyAddress.GeneratePartyAddressTrans(generate, ls.PartyId.GetValueOrDefault(), 1, Conn, transaction);
                            // A failed insert returns the service's message, and disposing the
                            // transaction undoes the work done so far.
                            if (!rs.IsOk)
                                return rs.ErrorMessage;

                        }
                        parameters.Add("@Address", LanguageConvertor.ArabicConvertor(value.Address));
                    }
                    #endregion

                    #region Phone 


                    if (!string.IsNullOrEmpty(value.Phone))
                    {
                        // Every phone row of the party is deleted before the service creates a row
                        // from the request phone, so the old numbers are replaced rather than
                        // kept.
                        var query1 = "DELETE FROM [GNR].[PartyPhone] WHERE PartyRef = '" + ls.PartyId + "'";
                        var Id1 = Conn.Query(query1, null, transaction, buffered: true);
                        ViewModels.Ixvira.GenerateParty generate = new()
                        {
                            Phone = value.Phone,
                        };
                        IServicesGeneratePartyPhone services = new();
                        var rs = await services.GeneratePartyPhoneTrans(generate, ls.PartyId.GetValueOrDefault(), Conn, transaction);
                        if (!rs.IsOk)
                            return rs.ErrorMessage;

                    }
                    #endregion
                    if (!string.IsNullOrEmpty(value.ZipCode))
                        parameters.Add("@ZipCode", value.ZipCode);
                    if (value.LocationRef != null)
                        parameters.Add("@LocationRef", value.LocationRef);
                    // Type is always added here, because the checks above already rejected a null
                    // Type.
                    if (value.Type != null)
                        parameters.Add("@Type", value.Type);

                    // Name_En and LastName_En receive the same values as Name and LastName.
                    var query4 = "UPDATE GNR.Party SET Name = @Name , Name_En = @Name , LastName = @LastName , LastName_En = @LastName ,RegistrationCode = @RegistrationCode ,EconomicCode = @EconomicCode, IdentificationCode = @IdentificationCode , Type =@Type WHERE PartyId = @PartyId";
                    var Id4 = Conn.ExecuteScalar(query4, parameters, transaction);
                    // ExecuteScalar returns null for an UPDATE that produces no result set, so a
                    // non-null value is treated as an error and returns before Commit.
                    if (Id4 != null)
                        return "Application Error Update Party " + Id4.ToString();





                    #region Dl Account
                    // The ledger title is "LastName Name" built from the request. An empty LastName
                    // in the request falls back to the stored last name of the party.
                    DynamicParameters dl = new(new ViewModels.Nornevel.ViewModelDL
                    {
                        Title = (string.IsNullOrEmpty(value.LastName) ? ls.LastName : LanguageConvertor.ArabicConvertor(value.LastName)) + " " + LanguageConvertor.ArabicConvertor(value.Name),
                        Title_En = (string.IsNullOrEmpty(value.LastName) ? ls.LastName : LanguageConvertor.ArabicConvertor(value.LastName)) + " " + LanguageConvertor.ArabicConvertor(value.Name)
                    });
                    // The ledger row is matched by the DLRef read in the first query.
                    var query5 = "UPDATE [ACC].[DL] SET [Title] = @Title ,[Title_En] = @Title_En WHERE DLId = '" + ls.DLRef + "'";
                    var Id5 = Conn.ExecuteScalar(query5, dl, transaction);
                    #endregion
                    // The commit is reached only after the address, phone, party and ledger steps
                    // have all run without an early return.
                    transaction.Commit();
                    return "Success";
                }
                // Reached when no row matched the DL code, before any transaction is opened.
                return "Application Error : Party Not Found " + value.Code;
            }
            catch (Exception e)
            {
                // The new exception carries only message text, taken from the inner exception when
                // there is one, so callers do not get the original exception type or stack trace.
                if (e.InnerException != null)
                    throw new Exception("Application Error : " + e.InnerException.Message);
                else
                    throw new Exception("Application Error : " + e.Message);
            }
        }
    }
}
