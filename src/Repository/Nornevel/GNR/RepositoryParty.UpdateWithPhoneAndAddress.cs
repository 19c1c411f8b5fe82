using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading.Tasks;
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        private string __connectionstring = Connection.SepiNornevel();

        private Services.GNR.IServicesAutomationParty _servicesAutomation = new();

        public string UpdatePartyPartyPhonePartyAddressByCode(UpdatePartyPartyPhonePartyAddressByCode value)
        {
            StackTrace st = new StackTrace(true);
            StackFrame sf = st.GetFrame(0);
            var lineInfo = sf?.GetFileLineNumber();
            var methodName = sf?.GetMethod()?.Name;
            var methodModule = sf?.GetMethod()?.ReflectedType;
            var result = "";
            try
            {
                // The literal texts "NULL" and "null" count as missing, the same as null or "".
                if(value.Code is null or "" or "NULL" or "null")
                {
                    result = "Application Error : Code Required";
                    return result;
                }

                SqlConnection sqlConnection = new SqlConnection(__connectionstring);

                var sqlquery =
                    "SELECT GNR.Party.PartyId, GNR.Party.Name, GNR.Party.LastName, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, GNR.PartyAddress.PartyAddressId, GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.Phone, ACC.DL.Code, ACC.DL.Title, ACC.DL.Title_En, GNR.Party.DLRef " +
                    "FROM GNR.Party " +
                    "LEFT JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef " +
                    "LEFT JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef " +
                    "LEFT JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId " +
                    "Where ACC.DL.Code = @Code";

                // The LEFT JOINs give one row per phone and address pair, and only the first row
                // is used. A party with several phones or addresses has just that one phone row
                // and one address row updated. Filtering on ACC.DL.Code means a party without a DL
                // row is never found.
                var party = sqlConnection.QueryFirstOrDefault<SelectPartyPartyPhonePartyAddress>(sqlquery, new { value.Code });

                if (party is not null)
                {
                    // The parameter bag is seeded from the stored row, so PartyId, PartyPhoneId
                    // and PartyAddressId for the WHERE clauses come only from here. Any field the
                    // request leaves null or empty is not re-added below and keeps its stored
                    // value; a later Add with the same name replaces the seeded value.
                    var parameter = new DynamicParameters
                    (
                        new SelectPartyPartyPhonePartyAddress
                        {
                            ZipCode = party.ZipCode,
                            Type = party.Type,
                            EconomicCode = party.EconomicCode,
                            IdentificationCode = party.IdentificationCode,
                            Code = party.Code,
                            RegistrationCode = party.RegistrationCode,
                            Name = party.Name,
                            LastName = party.LastName,
                            LocationRef = party.LocationRef,
                            Phone = party.Phone,
                            Address = party.Address,
                            PartyId = party.PartyId,
                            PartyPhoneId = party.PartyPhoneId,
                            PartyAddressId = party.PartyAddressId
                        }
                    );

                    // Type is checked only after the lookup, so an unknown Code reports Party Not
                    // Found even when Type is also invalid.
                    if (value.Type is null or 0)
                    {
                        result = "Application Error : Type Is Not Null or Zero";
                        return result;
                    }

                    // Only 1 and 2 are accepted. For example, 3 and -1 both get this message.
                    if (value.Type is > 2 or < 1)
                    {
                        result = "Application Error : Type Range 1 or 2 ";
                        return result;
                    }

                    if (value.Name is null or "" or "null" or "NULL")
                    {
                        result = "Application Error : Name Is Null or Empty";
                        return result;
                    }

                    // The limit is inclusive. A 250-character name passes and a 251-character name
                    // is rejected. The code fields below allow up to 40 characters.
                    if (value.Name?.Length > 250)
                    {
                        result = "Application Error : Max Lenght Name : " + 250;
                        return result;
                    }

                    // LastName, IdentificationCode, EconomicCode and RegistrationCode are
                    // optional. Only their length is checked.
                    if (value.LastName is not null && value.LastName.Length > 250)
                    {
                        result = "Application Error : Max Length LastName : " + 250;
                        return result;
                    }

                    if (value.IdentificationCode is not null && value.IdentificationCode.Length > 40)
                    {
                        result = "Application Error : Max Length IdentificationCode : " + 40;
                        return result;
                    }

                    if (value.EconomicCode is not null && value.EconomicCode.Length > 40)
                    {
                        result = "Application Error : Max Length EconomicCode : " + 40;
                        return result;
                    }

                    if (value.RegistrationCode is not null && value.RegistrationCode.Length > 40)
                    {
                        result = "Application Error : Max Lenght RegistrationCode : " + 40;
                        return result;
                    }

                    // Empty strings are skipped, so they keep the stored value rather than
                    // blanking the column. Text fields go through ArabicConvertor. Phone, ZipCode
                    // and LocationRef are stored as sent.
                    if (!string.IsNullOrEmpty(value.Name))
                        parameter.Add("@Name", value.Name.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.LastName))
                        parameter.Add("@LastName", value.LastName.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.EconomicCode))
                        parameter.Add("@EconomicCode", value.EconomicCode.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.RegistrationCode))
                        parameter.Add("@RegistrationCode", value.RegistrationCode.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.IdentificationCode))
                        parameter.Add("@IdentificationCode", value.IdentificationCode.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.Address))
                        parameter.Add("@Address", value.Address.ArabicConvertor());

                    if (!string.IsNullOrEmpty(value.Phone))
                        parameter.Add("@Phone", value.Phone);

                    if (!string.IsNullOrEmpty(value.ZipCode))
                        parameter.Add("@ZipCode", value.ZipCode);

                    if (value.LocationRef is not null)
                        parameter.Add("@LocationRef", value.LocationRef);

                    if (value.Type is not null)
                        parameter.Add("@Type", value.Type);

                    // Name_En and LastName_En always mirror Name and LastName. No separate English
                    // value is taken.
                    var partyquery =
                        "UPDATE GNR.Party SET Name = @Name , Name_En = @Name , LastName = @LastName , LastName_En = @LastName ,RegistrationCode = @RegistrationCode ,EconomicCode = @EconomicCode, IdentificationCode = @IdentificationCode , Type =@Type WHERE PartyId = @PartyId";

                    // An UPDATE returns no result set, so ExecuteScalar gives null when it
                    // succeeds. Any non-null value is passed back as error text.
                    object test = sqlConnection.ExecuteScalar(partyquery, parameter);

                    if (test is not null)
                    {
                        result = "Application Error Update Party " + test;
                        return result;
                    }

                    var partyphonequery =
                        "UPDATE GNR.PartyPhone SET Phone = @Phone WHERE PartyPhoneId = @PartyPhoneId";

                    object testPartyPhone = sqlConnection.ExecuteScalar(partyphonequery, parameter);

                    if (testPartyPhone is not null)
                    {
                        result = "Application Error Update PartyPhone " + testPartyPhone;
                        return result;
                    }

                    var partyaddressquery =
                        "UPDATE GNR.PartyAddress SET Address = @Address , Adress_En = @Address, ZipCode = @ZipCode , LocationRef = @LocationRef WHERE PartyAddressId = @PartyAddressId";

                    object testPartyAddress = sqlConnection.ExecuteScalar(partyaddressquery, parameter);

                    if (testPartyAddress is not null)
                    {
                        result = "Application Error Update PartyAddress " + testPartyAddress;
                        return result;
                    }

                    result = "Success";

                    return result;
                }

                // This is reached only when no party matched Code. The method then returns this
                // text rather than throwing.
                result = "Application Error : Party Not Found " + value.Code;
            }
            catch (Exception e)
            {
                // Only the innermost-but-one message survives. The caller sees a plain Exception
                // carrying the text.
                if (e.InnerException != null)
                    throw new Exception("Application Error : " + e.InnerException.Message);

                throw new Exception("Application Error : " + e.Message);
            }

            return result;
        }

#if false // A second copy of UpdateCleanPartyPartyPhonePartyAddressByCode; the copy in RepositoryParty.UpdateClean.cs is built.
        public async Task<string> UpdateCleanPartyPartyPhonePartyAddressByCode(
            UpdateCleanPartyPartyPhonePartyAddressByCode value)
        {
            DbTransaction? transaction = null;

            // GetValueOrDefault maps null to 0, so a missing Type and a zero Type get the same
            // error.
            if (value.Type.GetValueOrDefault() is 0)
            {
                return "Application Error : Type Is Not Null or Zero";
            }

            if (value.Type is > 2 or < 1)
            {
                return "Application Error : Type Range 1 or 2 ";
            }

            // With IsBirth set, empty Name and LastName are allowed at this stage. A null value is
            // never caught by these patterns, only "", "null" and "NULL".
            if (!value.IsBirth)
            {
                if (value.Name is "" or "null" or "NULL")
                {
                    return "Application Error : Name Is Null or Empty";
                }

                if (value.LastName is "" or "null" or "NULL")
                {
                    return "Application Error : LastName Is Null or Empty";
                }
            }

            if (value.Name?.Length > 250)
            {
                return "Application Error : Max Lenght Name : " + 250;
            }

            if (value.LastName?.Length > 250)
            {
                return "Application Error : Max Length LastName : " + 250;
            }

            if (value.OldIdentificationCode?.Length > 40)
            {
                return "Application Error : Max Length OldIdentificationCode : " + 40;
            }

            if (value.NationalIdentificationCode?.Length > 40)
            {
                return "Application Error : Max Length NationalIdentificationCode : " + 40;
            }

            if (value.EconomicCode?.Length > 40)
            {
                return "Application Error : Max Length EconomicCode  : " + 40;
            }

            if (value.RegistrationCode?.Length > 40)
            {
                return "Application Error : Max Lenght RegistrationCode : " + 40;
            }

            try
            {
                const string partyQuery = """
                                              SELECT GNR.Party.PartyId, GNR.Party.Name, GNR.Party.LastName, GNR.Party.IdentificationCode, GNR.Party.NationalIdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, GNR.PartyAddress.PartyAddressId, GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.Phone, ACC.DL.Code, ACC.DL.Title, ACC.DL.Title_En, GNR.Party.DLRef
                                                                                            FROM GNR.Party 
                                                                                            LEFT JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef 
                                                                                            LEFT JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef 
                                                                                            LEFT JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.RowRef 
                                                                                            Where ACC.DL.Code = @Code
                                          """;

                // The connection is opened explicitly because BeginTransactionAsync needs an open
                // connection. await using disposes it on every return path.
                await using var sqlConnection = new SqlConnection(__connectionstring);

                await sqlConnection.OpenAsync();

                var party = await sqlConnection.QueryFirstOrDefaultAsync<SelectPartyPartyPhonePartyAddress>(partyQuery,
                    new { value.Code }, commandType: System.Data.CommandType.Text);

                // Party Not Found is returned before any parameters are built or a transaction is
                // started.
                if (party is null)
                    return "Application Error : Party Not Found " + value.Code;

                var parameter = new DynamicParameters(new SelectPartyPartyPhonePartyAddress
                {
                    ZipCode = party.ZipCode,
                    Type = party.Type,
                    OldIdentificationCode = party.OldIdentificationCode,
                    NationalIdentificationCode = party.NationalIdentificationCode,
                    Code = party.Code,
                    RegistrationCode = party.RegistrationCode,
                    Name = party.Name,
                    LastName = party.LastName,
                    LocationRef = party.LocationRef,
                    Phone = party.Phone,
                    Address = party.Address,
                    PartyId = party.PartyId,
                    PartyPhoneId = party.PartyPhoneId,
                    PartyAddressId = party.PartyAddressId
                });

                // This repeats the checks made before the try block on the same unchanged request.
                // It can only fail if those checks are changed.
                if (value.Type is 0)
                {
                    return "Application Error : Type Is Not Null or Zero";
                }

                if (value.Type is > 2 or < 1)
                {
                    return "Application Error : Type Range 1 or 2 ";
                }

                // This runs whatever IsBirth is, so an empty or "null" Name is still rejected here
                // for birth records. LastName has no such repeat, so IsBirth does let an empty
                // LastName through. A null Name passes both checks.
                if (value.Name is "" or "null" or "NULL")
                {
                    return "Application Error : Name Is Null or Empty";
                }

                if (value.Name?.Length > 250)
                {
                    return "Application Error : Max Lenght Name : " + 250;
                }

                if (value.LastName is not null && value.LastName.Length > 250)
                {
                    return "Application Error : Max Length LastName : " + 250;
                }

                if (value.OldIdentificationCode is not null && value.OldIdentificationCode.Length > 40)
                {
                    return "Application Error : Max Length OldIdentificationCode : " + 40;
                }

                if (value.NationalIdentificationCode is not null && value.NationalIdentificationCode.Length > 40)
                {
                    return "Application Error : Max Length NationalIdentificationCode : " + 40;
                }

                if (value.EconomicCode is not null && value.EconomicCode.Length > 40)
                {
                    return "Application Error : Max Length EconomicCode : " + 40;
                }

                if (value.RegistrationCode is not null && value.RegistrationCode.Length > 40)
                {
                    return "Application Error : Max Lenght RegistrationCode : " + 40;
                }

                if (!string.IsNullOrEmpty(value.Name))
                    parameter.Add("@Name", value.Name.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.LastName))
                    parameter.Add("@LastName", value.LastName.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.EconomicCode))
                    parameter.Add("@EconomicCode", value.EconomicCode.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.RegistrationCode))
                    parameter.Add("@RegistrationCode", value.RegistrationCode.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.NationalIdentificationCode))
                    parameter.Add("@NationalIdentificationCode", value.NationalIdentificationCode.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.Address))
                    parameter.Add("@Address", value.Address.ArabicConvertor());

                if (!string.IsNullOrEmpty(value.Phone))
                    parameter.Add("@Phone", value.Phone);

                if (!string.IsNullOrEmpty(value.ZipCode))
                    parameter.Add("@ZipCode", value.ZipCode);

                if (value.LocationRef is not null)
                    parameter.Add("@LocationRef", value.LocationRef);

                if (value.Type is not null)
                    parameter.Add("@Type", value.Type);

                //Starting The Database Transaction
                transaction = await sqlConnection.BeginTransactionAsync();

                const string partyQuery2 = """
                    UPDATE GNR.Party SET 
                        Name = @Name , 
                        Name_En = @Name , 
                        LastName = @LastName , 
                        LastName_En = @LastName ,
                        RegistrationCode = @RegistrationCode ,
                        EconomicCode = @EconomicCode, 
                        NationalIdentificationCode = @NationalIdentificationCode , 
                        Type = @Type 
                    WHERE PartyId = @PartyId
                    """;

                var partyUpdateResult = await sqlConnection.ExecuteScalarAsync<object>(partyQuery2, parameter, transaction: transaction, commandType: System.Data.CommandType.Text); 

                if (partyUpdateResult is not null)
                {
                    // The transaction is rolled back before returning, so a failed later step also
                    // undoes the Party update.
                    await transaction.RollbackAsync();
                    return "Application Error Update Party " + partyUpdateResult;
                }

                const string partyPhoneQuery = "UPDATE GNR.PartyPhone SET Phone = @Phone WHERE PartyPhoneId = @PartyPhoneId";

                var testPartyPhone = await sqlConnection.ExecuteScalarAsync<object>(partyPhoneQuery, parameter, transaction: transaction, commandType: System.Data.CommandType.Text);

                if (testPartyPhone is not null)
                {
                    await transaction.RollbackAsync();
                    return "Application Error Update PartyPhone " + testPartyPhone;
                }

                const string partyAddressQuery = "UPDATE GNR.PartyAddress SET Address = @Address , Adress_En = @Address, ZipCode = @ZipCode , LocationRef = @LocationRef WHERE PartyAddressId = @PartyAddressId";

                var testPartyAddress = await sqlConnection.ExecuteScalarAsync<object>(partyAddressQuery, parameter, transaction: transaction, commandType: System.Data.CommandType.Text);

                if (testPartyAddress is not null)
                {
                    await transaction.RollbackAsync();

                    return "Application Error Update PartyAddress " + testPartyAddress;
                }

                await transaction.CommitAsync();
                return "Success";

            }
            catch (Exception e)
            {
                // transaction is still null when the failure happens before BeginTransactionAsync,
                // such as during the lookup, so there is nothing to roll back.
                if (transaction is not null)
                    await transaction.RollbackAsync();

                // When there is an inner exception, only its message is kept. The outer message is
                // dropped.
                if (e.InnerException != null)
                    throw new ApplicationException("Application Error : " + e.InnerException.Message);

                throw new ApplicationException("Application Error : " + e.Message);
            }
        }
#endif
        
        /// <summary>
        /// Type 2 and Type 1 run identical statements. Any other Type leaves the row untouched.
        /// </summary>
        public async Task UpdatePartyByPartyRef(ViewModelMainParty party)
        {
            if (party.Type == 2)
            {
                var commandLocal =
                    "UPDATE [GNR].[Party] SET " +
                    " [Type] = @Type" +
                    " ,[Name] = @Name" +
                    " ,[LastName] = @LastName" +
                    " ,[Name_En] = @Name" +
                    " ,[LastName_En] = @LastName" +
                    " ,[EconomicCode] = @EconomicCode" +
                    " ,[IdentificationCode] = @IdentificationCode" +
                    " ,[IsInBlacklist] = @IsInBlacklist" +
                    " ,[IsVendor] = @IsVendor" +
                    " ,[IsBroker] = @IsBroker" +
                    " ,[IsEmployee] = @IsEmployee" +
                    " ,[IsCustomer] = @IsCustomer" +
                    " WHERE PartyID = @PartyId";

                var parameters = new DynamicParameters();
                parameters.Add("@Type", party.Type);
                // A null Name or LastName becomes "" before conversion, so these columns are
                // written as empty rather than NULL. EconomicCode and IdentificationCode are also
                // defaulted to "" but not converted.
                parameters.Add("@Name", (party.Name ?? "").ArabicConvertor());
                parameters.Add("@LastName", (party.LastName ?? "").ArabicConvertor());
                parameters.Add("@EconomicCode", party.EconomicCode ?? "");
                parameters.Add("@IdentificationCode", party.IdentificationCode ?? "");
                parameters.Add("@IsInBlacklist", party.IsInBlacklist);
                parameters.Add("@IsVendor", party.IsVendor);
                parameters.Add("@IsBroker", party.IsBroker);
                parameters.Add("@IsEmployee", party.IsEmployee);
                parameters.Add("@IsCustomer", party.IsCustomer);
                parameters.Add("@PartyId", party.PartyId);

                await Database.DapperEntities.ExecuteWitoutReturnAsync(commandLocal, __connectionstring, parameters);

                // The ledger account title is changed only when FullName has text. The DL row is
                // matched by Code, and a null Code becomes "".
                if (!string.IsNullOrEmpty(party.FullName))
                {
                    var query = "UPDATE [ACC].[DL] SET " +
                                "[Title] = @Title" +
                                " , [Title_En] = @Title" +
                                "  WHERE Code = @Code";

                    var titleParameters = new DynamicParameters();
                    // The same converted FullName goes into both Title and Title_En.
                    titleParameters.Add("@Title", (party.FullName ?? "").ArabicConvertor());
                    titleParameters.Add("@Code", party.Code?.ToString() ?? "");

                    await Database.DapperEntities.ExecuteWitoutReturnAsync(query, __connectionstring, titleParameters);
                }
            }
            else if (party.Type == 1)
            {
                var commandLocal =
                    "UPDATE [GNR].[Party] SET " +
                    " [Type] = @Type" +
                    " ,[Name] = @Name" +
                    " ,[LastName] = @LastName" +
                    " ,[Name_En] = @Name" +
                    " ,[LastName_En] = @LastName" +
                    " ,[EconomicCode] = @EconomicCode" +
                    " ,[IdentificationCode] = @IdentificationCode" +
                    " ,[IsInBlacklist] = @IsInBlacklist" +
                    " ,[IsVendor] = @IsVendor" +
                    " ,[IsBroker] = @IsBroker" +
                    " ,[IsEmployee] = @IsEmployee" +
                    " ,[IsCustomer] = @IsCustomer" +
                    " WHERE PartyID = @PartyId";

                var parameters = new DynamicParameters();
                parameters.Add("@Type", party.Type);
                parameters.Add("@Name", (party.Name ?? "").ArabicConvertor());
                parameters.Add("@LastName", (party.LastName ?? "").ArabicConvertor());
                parameters.Add("@EconomicCode", party.EconomicCode ?? "");
                parameters.Add("@IdentificationCode", party.IdentificationCode ?? "");
                parameters.Add("@IsInBlacklist", party.IsInBlacklist);
                parameters.Add("@IsVendor", party.IsVendor);
                parameters.Add("@IsBroker", party.IsBroker);
                parameters.Add("@IsEmployee", party.IsEmployee);
                parameters.Add("@IsCustomer", party.IsCustomer);
                parameters.Add("@PartyId", party.PartyId);

                await Database.DapperEntities.ExecuteWitoutReturnAsync(commandLocal, __connectionstring, parameters);

                if (!string.IsNullOrEmpty(party.FullName))
                {
                    var query = "UPDATE [ACC].[DL] SET " +
                                "[Title] = @Title" +
                                " , [Title_En] = @Title" +
                                "  WHERE Code = @Code";

                    var titleParameters = new DynamicParameters();
                    titleParameters.Add("@Title", (party.FullName ?? "").ArabicConvertor());
                    titleParameters.Add("@Code", party.Code?.ToString() ?? "");

                    await Database.DapperEntities.ExecuteWitoutReturnAsync(query, __connectionstring, titleParameters);
                }
            }
        }

        public string UpdatePartyAddressByPartyAddressRef(UpdatePartyAddressByPartyAddressRef party)
        {
            StackTrace st = new StackTrace(true);
            StackFrame sf = st.GetFrame(0);
            var lineInfo = sf.GetFileLineNumber();
            var methodName = sf.GetMethod().Name;
            var methodModule = sf.GetMethod().ReflectedType;
            try
            {
                // PartyAddressId is required. Without it none of the other fields are checked.
                if (party.PartyAddressId is not null)
                {
                    // LocationRef is required even though ZipCode may be null.
                    if (party.LocationRef is null)
                        return "Application Error : Location Ref NULL";

                    // The null pattern makes party.Address non-null below, so the Length check is
                    // reached only with real text.
                    if (party.Address is null or "" or "NULL" or "null")
                        return "Application Error : Address Required";

                    // Up to 400 characters are allowed. A 401-character address is rejected.
                    if (party.Address.Length > 400)
                        return "Application Error : Max Length Address :" + 400;

                    SqlConnection sqlConnection = new SqlConnection(__connectionstring);

                    var query = "UPDATE GNR.PartyAddress SET Address = @Address , Adress_En = @Address , ZipCode = @ZipCode , LocationRef = @LocationRef WHERE PartyAddressId = @PartyAddressId";

                    DynamicParameters parameters = new DynamicParameters();
                    parameters.Add("@Address", party.Address);

                    parameters.Add("@ZipCode", party.ZipCode);

                    parameters.Add("@LocationRef", party.LocationRef);

                    parameters.Add("@Adress_En", party.Address);

                    parameters.Add("@PartyAddressId", party.PartyAddressId);

                    var execute = sqlConnection.ExecuteScalar(query, parameters);

                    return execute is null
                        ? "Success"
                        : "Application Error On Execute : " + execute;
                }

                return "Application Error :  PartyAddressId Required";
            }
            catch (Exception e)
            {
                if (e.InnerException != null)
                    throw new Exception("Application Error : " + e.InnerException.Message);

                throw new Exception("Application Error : " + e.Message);
            }
        }
        
        /// <summary>
        /// Only GNR.Party is written here. Unlike the view-model overload, Name and LastName are
        /// stored without ArabicConvertor, and null strings become "".
        /// </summary>
        public async Task UpdatePartyPartyPhonePartyAddressByCode(Party party)
        {
            string check = "UPDATE [GNR].[Party] SET " +
                           " [Type] = @Type" +
                           " ,[Name] = @Name" +
                           " ,[LastName] = @LastName" +
                           " ,[Name_En] = @Name" +
                           " ,[LastName_En] = @LastName" +
                           " ,[EconomicCode] = @EconomicCode" +
                           " ,[IdentificationCode] = @IdentificationCode" +
                           " ,[IsInBlacklist] = @IsInBlacklist" + 
                           " ,[IsVendor] = @IsVendor" +
                           " ,[IsBroker] = @IsBroker" + 
                           " ,[IsEmployee] = @IsEmployee" +
                           " ,[IsCustomer] = @IsCustomer" +
                           " WHERE PartyId = @PartyId";

            var parameters = new DynamicParameters();
            parameters.Add("@Type", party.Type);
            // Name_En and LastName_En reuse these same parameters, so the English columns always
            // get the same text.
            parameters.Add("@Name", party.Name ?? "");
            parameters.Add("@LastName", party.LastName ?? "");
            parameters.Add("@EconomicCode", party.EconomicCode ?? "");
            parameters.Add("@IdentificationCode", party.IdentificationCode ?? "");
            parameters.Add("@IsInBlacklist", party.IsInBlacklist);
            parameters.Add("@IsVendor", party.IsVendor);
            parameters.Add("@IsBroker", party.IsBroker);
            parameters.Add("@IsEmployee", party.IsEmployee);
            parameters.Add("@IsCustomer", party.IsCustomer);
            parameters.Add("@PartyId", party.PartyId);

            await Database.DapperEntities.ExecuteWitoutReturnAsync(check, __connectionstring, parameters);
        }
    }
}
