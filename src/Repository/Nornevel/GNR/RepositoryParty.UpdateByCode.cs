/*
 * Updates an existing party, found through its DL code, and returns a status string instead of
 * throwing for input problems. UpdatePartyByCode first checks field lengths, the Type range and
 * the code, then builds a display name and rejects it if the automation service reports it as
 * already present. Next it looks up the DL id by code. It then updates the DL title (only when
 * Name is given) and a Party row whose SET clause holds only the supplied fields. Database and
 * runtime failures are rethrown as a new Exception carrying an "Application Error" message.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Dapper;
using LorviVan.Extensions;
using LorviVan.ViewModels;
using System.Data.SqlClient;
using System.Reflection;
using LorviVan.Services.GNR;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        /// <summary>
        /// Returns "Success" or a message starting with "Application Error". Because the codes are
        /// matched against the DL's Code column, a party without a DL row is reported as not found.
        /// </summary>
        public string UpdatePartyByCode(UpdatePartyByCode party)
        {

            var stackTrace = new StackTrace(fNeedFileInfo: true);
            var stackFrame = stackTrace.GetFrame(0);
            var lineNumber = stackFrame?.GetFileLineNumber();
            var methodName = stackFrame?.GetMethod()?.Name;
            var className = stackFrame?.GetMethod()?.ReflectedType;

            try
            {

                // A null field gives a null length, and the lifted comparison is then false, so
                // missing values pass every length check.
                if (party.RegistrationCode?.Length > 40)
                {
                    return "Application Error : Max Length RegistrationCode : " + 40;
                }
                if (party.EconomicCode?.Length > 40)
                {
                    return "Application Error : Max Length EconomicCode : " + 40;
                }
                if (party.IdentificationCode?.Length > 40)
                {
                    return "Application Error : Max Length IdentificationCode : " + 40;
                }
                if (party.Name?.Length > 250)
                {
                    return "Application Error : Max Length Name : " + 250;
                }
                // A null Type also passes here, because both lifted comparisons are false. It then
                // takes the non-person branch below, and the Type column is left unchanged.
                if (party.Type > 2 || party.Type < 1)
                {
                    return "Application Error : Type Range 1 or 2 ";
                }


                // The literal strings "null" and "NULL" count as absent, just like null or empty,
                // so clients that serialise missing values as text are rejected.
                if (party.Code == null || party.Code == "" || party.Code == "NULL" || party.Code == "null")
                {
                    return "Application Error : Please Inter PartyCode";
                }


                // For Type 1 the check name is "LastName Name". For example, LastName "Karimi" and
                // Name "Ali" give "Karimi Ali". Any other Type uses Name alone, so a null Name
                // yields a null fullname.
                string fullname = "";
                if (party.Type == 1)
                {
                    fullname = party.LastName + " " + party.Name;
                }
                else
                {
                    fullname = party.Name;
                }

                ViewModels.Ixvira.ViewModelSettings.ConfigNornevelConfiguration ConfigNornevelConfiguration = NornevelConfiguration.GetNornevelConfiguration();
                if (ConfigNornevelConfiguration == null)
                {
                    return "Application Error : NornevelConfiguration Is Null";
                }
                // A true result from the service means the name is already taken, and the method
                // returns the "Has Exist In DL" message without touching the database.
                if (!_servicesAutomation.GetCheckFullName(fullname))
                {
                    var connection = new SqlConnection(__connectionstring);

                    // Only a null result means no DL row matches the code. Its DLId becomes both
                    // the Party WHERE key and the DL update key.
                    var nornevelDlRef = connection.ExecuteScalar<int?>("SELECT [DLId]  FROM [ACC].[DL] Where [Code] = @Code", new { Code = party.Code });

                    if (nornevelDlRef != null)
                    {
                       
                       
                        var dynamicParameters = new DynamicParameters();
                        dynamicParameters.Add("@Type", party.Type ?? 1);
                        dynamicParameters.Add("@LastModificationDate", DateTime.Now);
                        // Name_En and LastName_En receive the same converted text as Name and
                        // LastName, not a separate English value.
                        dynamicParameters.Add("@Name", (party.Name ?? "").ArabicConvertor());
                        dynamicParameters.Add("@Name_En", (party.Name ?? "").ArabicConvertor());
                        dynamicParameters.Add("@LastName", (party.LastName ?? "").ArabicConvertor());
                        dynamicParameters.Add("@LastName_En", (party.LastName ?? "").ArabicConvertor());

                        // The three codes are normalised so that sentinel strings become null.
                        // That matters because the SET clause below adds a code column only when
                        // it is non-null, so a client sending "null" leaves the stored code
                        // unchanged rather than clearing it.
                        if (party.IdentificationCode == "null" || party.IdentificationCode == "NULL" || party.IdentificationCode == null || party.IdentificationCode == "")
                        {
                            party.IdentificationCode = null;
                        }
                        if (party.EconomicCode == "null" || party.EconomicCode == "NULL" || party.EconomicCode == null || party.EconomicCode == "")
                        {
                            party.EconomicCode = null;
                        }
                        if (party.RegistrationCode == "null" || party.RegistrationCode == "NULL" || party.RegistrationCode == null || party.RegistrationCode == "")
                        {
                            party.RegistrationCode = null;
                        }
                        dynamicParameters.Add("@EconomicCode", party.EconomicCode == null ? null : party.EconomicCode);
                        dynamicParameters.Add("@IdentificationCode", party.IdentificationCode == null ? null : party.IdentificationCode);
                        dynamicParameters.Add("@RegistrationCode", party.RegistrationCode == null ? null : party.RegistrationCode);
                        dynamicParameters.Add("@DLRef", nornevelDlRef);
                        // Each flag parameter is added under the same HasValue test that later
                        // adds its SET fragment, so every placeholder in the final SQL always has
                        // a bound value.
                        if (party.IsInBlacklist.HasValue) { dynamicParameters.Add("@IsInBlacklist", party.IsInBlacklist); }
                        if (party.IsVendor.HasValue) { dynamicParameters.Add("@IsVendor", party.IsVendor); }
                        if (party.IsBroker.HasValue) { dynamicParameters.Add("@IsBroker", party.IsBroker); }
                        if (party.IsEmployee.HasValue) { dynamicParameters.Add("@IsEmployee", party.IsEmployee); }
                        if (party.IsCustomer.HasValue) { dynamicParameters.Add("@IsCustomer", party.IsCustomer); }

                        // The statement starts with an assignment that is always present, so every
                        // optional fragment can begin with a comma without any leading-comma
                        // handling.
                        string sql = "UPDATE [GNR].[Party] SET [LastModificationDate] = @LastModificationDate";
                        string DLTitle_Fa = "";
                        string DLTitle_En = "";
                        string totaltitle = "";

                        if (party.Type != null) { sql += ",[Type] = @Type"; }
                        if (party.Name != null)
                        {
                            sql += ", [Name] = @Name";
                            sql += ", [Name_En] = @Name_En";
                            DLTitle_En = party.Name.ArabicConvertor() ?? party.Name;
                        }
                        if (party.LastName != null)
                        {
                            sql += ", [LastName] = @LastName";
                            sql += ", [LastName_En] = @LastName_En";
                            // The DL title puts the converted LastName first and the converted
                            // Name second. If ArabicConvertor returns null, the raw value is used
                            // instead.
                            DLTitle_Fa = party.LastName.ArabicConvertor() ?? party.LastName;
                        }
                        if (party.EconomicCode != null)
                        {
                            sql += ", [EconomicCode] = @EconomicCode";
                        }
                        if (party.IdentificationCode != null)
                        {
                            sql += ", [IdentificationCode] = @IdentificationCode";
                        }
                        if (party.IsInBlacklist.HasValue)
                        {
                            sql += ", [IsInBlacklist] = @IsInBlacklist";
                        }
                        if (party.IsVendor.HasValue)
                        {
                            sql += ", [IsVendor] = @IsVendor";
                        }
                        if (party.IsBroker.HasValue)
                        {
                            sql += ", [IsBroker] = @IsBroker";
                        }
                        if (party.IsEmployee.HasValue)
                        {
                            sql += ", [IsEmployee] = @IsEmployee";
                        }
                        if (party.IsCustomer.HasValue)
                        {
                            sql += ", [IsCustomer] = @IsCustomer";
                        }
                        if (party.RegistrationCode != null)
                        {
                            sql += ", [RegistrationCode] = @RegistrationCode";
                        }

                        // The DL title is rewritten only when Name is supplied. With LastName
                        // absent the title becomes a leading space plus the name, for example "
                        // Ali".
                        if (party.Name != null)
                        {
                            // LastModifier is taken from the configuration's DefaultUserRef, not
                            // from the caller.
                            int LastModifier = ConfigNornevelConfiguration.DefaultUserRef;
                            DateTime LastModificationDate = DateTime.Now;
                            totaltitle = DLTitle_Fa + " " + DLTitle_En;
                            DynamicParameters dynamicParametersForDL = new DynamicParameters();
                            dynamicParametersForDL.Add("@Title", totaltitle);
                            dynamicParametersForDL.Add("@Title_En", totaltitle);
                            dynamicParametersForDL.Add("@LastModifier", LastModifier);
                            dynamicParametersForDL.Add("@LastModificationDate", LastModificationDate);
                            dynamicParametersForDL.Add("@DLId", nornevelDlRef);
                            string sql_DL_Title = "UPDATE [ACC].[DL] SET [Title] = @Title ,[Title_En] = @Title_En ,[LastModifier] = @LastModifier ,[LastModificationDate] = @LastModificationDate WHERE DLId = @DLId";

                            // An UPDATE produces no result set, so ExecuteScalar normally returns
                            // null. Any non-null value is treated as an error text and stops the
                            // method before the Party row is changed.
                            var resultSQlDL = connection.ExecuteScalar<string>(sql_DL_Title, dynamicParametersForDL);
                            if (resultSQlDL != null)
                            {
                                return "Application Error : Cant Update DL" + resultSQlDL;
                            }

                        }


                        // The Party row is matched by its DLRef to the found DLId. The DL
                        // statement has already run as a separate command, so a failure here
                        // leaves the new DL title in place.
                        sql += " WHERE DLRef = @DLRef";
                        var result = connection.ExecuteScalar<string>(sql, dynamicParameters);
                        if (result != null)
                        {
                            return "Application Error : Cant Update Party" + result;
                        }

                        // Success is reported even if the UPDATE matched zero Party rows, since
                        // the affected row count is never read.
                        return "Success";

                    }
                    else
                    {
                        return "Application Error : Party Not Found : " + party.Code;
                    }
                }
                else
                {
                    return "Application Error : This Name Has Exist In DL : " + fullname;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are rethrown rather than returned. The message prefers the inner
                // exception's text, which for wrapped database errors is usually the most specific
                // one, and the original exception is not kept as the inner exception.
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
    }
}
