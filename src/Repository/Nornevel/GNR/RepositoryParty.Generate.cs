/*
 * Creates party records and attaches phone numbers and addresses to existing parties, reporting
 * most outcomes as returned strings rather than exceptions. GenerateParty validates the input,
 * then creates a DL record, then a party linked to that DL id, then extra data, then an optional
 * phone, and calls RoleBack on earlier steps when a later one fails. The phone and address methods
 * first look up a party id, either directly or through the DL code, with a Dapper scalar query,
 * and then hand that id to the phone or address service. Success strings carry the ids produced by
 * the services, failure strings start with "Application Error", and unexpected exceptions at the
 * outer level are rethrown as new exceptions. GeneratePartyRoles writes four role flags on one
 * party row.
 */
using Dapper;
using LorviVan.Services.ACC;
using LorviVan.Services.FMK;
using LorviVan.Services.GNR;
using System.Data.SqlClient;
using System.Diagnostics;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        /// <summary>
        /// On success returns the party id, then "&amp;", then whatever ErrorMessage the DL service
        /// put on its successful result. For example, party Object 15 with an empty DL message
        /// gives "15&amp;". Validation and step failures come back as "Application Error ..."
        /// strings.
        /// </summary>
        public async Task<string> GenerateParty(ViewModels.Ixvira.GenerateParty value)
        {
            // StackTrace(true) requests file and line information, so GetFileLineNumber can give 0
            // when no symbol information is available.
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            int? line = sf?.GetFileLineNumber();
            string? MethodName = sf?.GetMethod()?.Name;
            Type? MethodType = sf?.GetMethod()?.ReflectedType;

            try
            {
                // Type must be 1 or 2. Null and 0 are tested first so they get their own message,
                // and any other value, such as 3 or -1, falls to the range check below.
                if (value.Type == 0 || value.Type == null)
                {
                    return "Application Error : Type Is Not Null or Zero";
                }
                if (value.Type > 2 || value.Type < 1)
                {
                    return "Application Error : Type Range 1 or 2 ";
                }
                // The literal text "null" or "NULL" counts as missing, the same as null or empty.
                // The same four-way test is used below for LastName, Phone and LocationRef.
                if (value.Name == null || value.Name == "" || value.Name == "null" || value.Name == "NULL")
                {
                    return "Application Error : Name Is Not Null or Empty";
                }
                // The null-conditional length makes an absent optional field pass, because a
                // lifted comparison with null is false. Names allow 250 characters and the three
                // codes allow 40.
                if (value.Name?.Length > 250)
                {
                    return "Application Error : Max Length Name : " + 250;
                }
                if (value.LastName?.Length > 250)
                {
                    return "Application Error : Max Length LastName : " + 250;
                }
                if (value.IdentificationCode?.Length > 40)
                {
                    return "Application Error : Max Length IdentificationCode : " + 40;
                }
                if (value.EconomicCode?.Length > 40)
                {
                    return "Application Error : Max Length EconomicCode : " + 40;
                }
                if (value.RegistrationCode?.Length > 40)
                {
                    return "Application Error : Max Length RegistrationCode : " + 40;
                }

                // If no configuration is returned, the whole switch is skipped and control reaches
                // the final "Application Error : NULL" return.
                var config = Extensions.NornevelConfiguration.GetNornevelConfiguration();
                if (config != null)
                {
                    // The converted name, not the raw value.Name, is the one used for the
                    // duplicate check and for creating the DL record in both cases.
                    var name = Extensions.LanguageConvertor.ArabicConvertor(value.Name);
                    switch (value.Type)
                    {
                        // Type 1 requires a last name and checks duplicates against "lastName
                        // name", joined with one space.
                        case 1:
                            var lastName = Extensions.LanguageConvertor.ArabicConvertor(value.LastName);
                            // This check reads the raw value.LastName, while the duplicate check
                            // and the DL creation use the converted lastName.
                            if (value.LastName == null || value.LastName == "" || value.LastName == "null" || value.LastName == "NULL")
                            {
                                return "Application Error : In real mode, entering the last name is mandatory";
                            }
                            // This inner try turns any exception in the creation chain into a
                            // returned "Application Error RollBack" string, so such failures never
                            // reach the outer catch that throws. No RoleBack call runs on this
                            // path.
                            try
                            {
                                // A true result means the full name already exists, and creation
                                // only goes ahead when it is false.
                                var checkName = _servicesAutomation.GetCheckFullName(lastName + " " + name);
                                if (!checkName)
                                {
                                    // The DL record must exist first because the party is created
                                    // with its id. That id is read by parsing Object.ToString(),
                                    // so Object 1024 becomes "1024" and then 1024.
                                    var msgDl = await new IServicesGenerateDL().GenerateDL(config, name, null, lastName, "");
                                    if (msgDl.IsOk)
                                    {
                                        var msgParty = await new IServicesGenerateParty().GenerateParty(value, config, int.Parse(msgDl.Object.ToString()), value.Phone);
                                        if (msgParty.IsOk)
                                        {
                                            // Extra data is keyed by the new party id, parsed the
                                            // same way, and by the fixed type-name string. This
                                            // call is synchronous and is not awaited.
                                            var msgExtra = new IServicesGenerateExtraData().GenerateExtraData(int.Parse(msgParty.Object.ToString()), "SG.General.PartyManagement.Common.DsParty");
                                            // Extra data was not created here, so only the DL and
                                            // party steps are undone, DL first.
                                            if (!msgExtra.IsOk)
                                            {
                                                new IServicesGenerateDL().RoleBack(msgDl.Object);
                                                new IServicesGenerateParty().RoleBack(msgParty.Object);
                                                return "Application Error : Extra Data Inserted Failed";
                                            }
                                            // Phone is optional. When it is missing, the method
                                            // succeeds after the extra-data step.
                                            if (value.Phone != null && value.Phone != "" && value.Phone != "null" && value.Phone != "NULL")
                                            {
                                                var msgPhone = await new IServicesGeneratePartyPhone().GeneratePartyPhone(value, int.Parse(msgParty.Object.ToString()));
                                                if (msgPhone.IsOk)
                                                {
                                                    // Same success format as the no-phone return below:
                                                    // party id, "&", DL message.
                                                    return $"{msgParty.Object}&{msgDl.ErrorMessage}";
                                                }
                                                else
                                                {
                                                    // A phone failure undoes all three earlier steps:
                                                    // DL, extra data, then party.
                                                    new IServicesGenerateDL().RoleBack(msgDl.Object);
                                                    new IServicesGenerateExtraData().RoleBack(msgExtra.Object);
                                                    new IServicesGenerateParty().RoleBack(msgParty.Object);
                                                    return $"Application Error : Party Phone Inserted Failed : {msgPhone.ErrorMessage}";
                                                }
                                            }
                                            return $"{msgParty.Object}&{msgDl.ErrorMessage}";
                                        }
                                        else
                                        {
                                            // Party creation failed. RoleBack is still called with
                                            // the party result's Object, and the returned text
                                            // carries the DL message, not the party message.
                                            new IServicesGenerateDL().RoleBack(msgDl.Object);
                                            new IServicesGenerateParty().RoleBack(msgParty.Object);
                                            return $"Application Error : Party Inserted Failed : {msgDl.ErrorMessage}";
                                        }
                                    }
                                    else
                                    {
                                        // The DL step failed. RoleBack receives whatever Object
                                        // the failed DL result holds.
                                        new IServicesGenerateDL().RoleBack(msgDl.Object);
                                        return $"Application Error : DL Inserted Failed : {msgDl.ErrorMessage}";
                                    }
                                }
                                else
                                {
                                    // The name exists, so nothing has been created and nothing is
                                    // rolled back.
                                    return $"Application Error : This Name Has Exist In DL : {value.Name} {value.LastName}";
                                }
                            }
                            catch (Exception ex)
                            {
                                // The inner exception's message is preferred because it usually
                                // holds the underlying cause.
                                if (ex.InnerException != null)
                                {
                                    return $"Application Error RollBack : {ex.InnerException.Message}";
                                }
                                return $"Application Error RollBack : {ex.Message}";
                            }
                        // Type 2 does not require a last name and checks duplicates on the
                        // converted name alone. GenerateDL receives value.Phone in the slot where
                        // Type 1 passes the last name.
                        case 2:
                            try
                            {
                                var checkName = _servicesAutomation.GetCheckFullName(name);
                                if (!checkName)
                                {

                                    // The party id is again taken from the DL result's Object by
                                    // parsing it to an int, so a non-numeric Object throws and is
                                    // reported by the catch below.
                                    var msgDl = await new IServicesGenerateDL().GenerateDL(config, name, null, value.Phone, "");
                                    if (msgDl.IsOk)
                                    {
                                        var msgParty = await new IServicesGenerateParty().GenerateParty(value, config, int.Parse(msgDl.Object.ToString()), value.Phone);
                                        if (msgParty.IsOk)
                                        {
                                            // This follows the same order as Type 1: extra data is
                                            // created for the parsed party id before any phone is
                                            // added.
                                            var msgExtra = new IServicesGenerateExtraData().GenerateExtraData(int.Parse(msgParty.Object.ToString()), "SG.General.PartyManagement.Common.DsParty");
                                            if (!msgExtra.IsOk)
                                            {
                                                new IServicesGenerateDL().RoleBack(msgDl.Object);
                                                new IServicesGenerateParty().RoleBack(msgParty.Object);
                                                return "Application Error : Extra Data Inserted Failed";
                                            }
                                            // Unlike Type 1, a successful phone insert falls
                                            // through to the single success return below.
                                            if (value.Phone != null && value.Phone != "" && value.Phone != "null" && value.Phone != "NULL")
                                            {
                                                var msgPhone = await new IServicesGeneratePartyPhone().GeneratePartyPhone(value, int.Parse(msgParty.Object.ToString()));
                                                if (!msgPhone.IsOk)
                                                {
                                                    new IServicesGenerateDL().RoleBack(msgDl.Object);
                                                    new IServicesGenerateExtraData().RoleBack(msgExtra.Object);
                                                    new IServicesGenerateParty().RoleBack(msgParty.Object);
                                                    return $"Application Error : Party Phone Inserted Failed : {msgPhone.ErrorMessage}";
                                                }
                                            }
                                            // Reached both when there is no phone and when the
                                            // phone was inserted.
                                            return $"{msgParty.Object}&{msgDl.ErrorMessage}";
                                        }
                                        else
                                        {
                                            new IServicesGenerateDL().RoleBack(msgDl.Object);
                                            new IServicesGenerateParty().RoleBack(msgParty.Object);
                                            // The message carries the DL result's ErrorMessage, as
                                            // in Type 1.
                                            return $"Application Error : Party Inserted Failed : {msgDl.ErrorMessage}";
                                        }
                                    }
                                    else
                                    {
                                        new IServicesGenerateDL().RoleBack(msgDl.Object);
                                        return $"Application Error : DL Inserted Failed : {msgDl.ErrorMessage}";
                                    }
                                }
                                else
                                {
                                    // value.LastName is included even though Type 2 does not
                                    // require it, so this part may be empty.
                                    return $"Application Error : This Name Has Exist In DL : {value.Name} {value.LastName}";
                                }
                            }
                            catch (Exception ex)
                            {
                                // Same handling as the Type 1 catch: the message is returned, not
                                // thrown.
                                if (ex.InnerException != null)
                                {
                                    return $"Application Error RollBack : {ex.InnerException.Message}";
                                }
                                return $"Application Error RollBack : {ex.Message}";
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from validation or from the configuration lookup are rethrown as a
                // plain Exception with a prefixed message. The original exception is not attached
                // as its InnerException.
                if (ex.InnerException != null)
                {
                    throw new Exception($"Application Error : {ex.InnerException.Message}");
                }
                throw new Exception($"Application Error : {ex.Message}");
            }
            // Reached only when the configuration lookup returned null, since the earlier checks
            // limit Type to 1 or 2.
            return "Application Error : NULL";
        }
        /// <summary>
        /// Confirms that the party id exists, then adds a phone. On success it returns the phone
        /// service's Object as text. On failure it returns that service's ErrorMessage unchanged,
        /// with no "Application Error" prefix.
        /// </summary>
        public async Task<string> GeneratePartyPhoneByPartyRef(ViewModels.Ixvira.GeneratePartyPhoneByPartyRef value)
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            int? line = sf?.GetFileLineNumber();
            string? MethodName = sf?.GetMethod()?.Name;
            Type? MethodType = sf?.GetMethod()?.ReflectedType;

            try
            {
                // Dapper opens the closed connection for the duration of the scalar query.
                var connection = new SqlConnection(__connectionstring);
                // ExecuteScalar<int?> gives null when no row matches, which selects the not-found
                // branch.
                var responseCheck = connection.ExecuteScalar<int?>("SELECT GNR.Party.PartyId AS PartyId FROM GNR.Party WHERE GNR.Party.PartyId = @PartyId", new { PartyId = value.PartyId });
                if (responseCheck != null)
                {
                    // Only Phone is set on this model. The phone service receives it together with
                    // the id confirmed by the query.
                    ViewModels.Ixvira.GenerateParty model = new()
                    {
                        Phone = value.Phone
                    };
                    // responseCheck is not null on this path, so the cast to int cannot fail.
                    var msgPartyPhone = await new IServicesGeneratePartyPhone().GeneratePartyPhone(model, (int)responseCheck);
                    if (msgPartyPhone.IsOk)
                    {
                        return msgPartyPhone.Object.ToString();
                    }
                    else
                    {
                        return msgPartyPhone.ErrorMessage;
                    }
                }
                else
                {
                    // The requested id is echoed back so the caller can see which party was
                    // missing.
                    return $"Application Error : Party Not Found = {value.PartyId}";
                }
            }
            catch (Exception ex)
            {
                // Same rethrow pattern as in GenerateParty: the message is prefixed, and the
                // original exception is not attached.
                if (ex.InnerException != null)
                {
                    throw new Exception($"Application Error : {ex.InnerException.Message}");
                }
                throw new Exception($"Application Error : {ex.Message}");
            }
        }
        /// <summary>
        /// Resolves the party through its DL record: it joins DL to Party on DLRef and filters by
        /// the DL code. If several rows match, ExecuteScalar takes the first column of the first
        /// row.
        /// </summary>
        public async Task<string> GeneratePartyPhoneByPartyCode(ViewModels.Ixvira.GeneratePartyPhoneByPartyCode value)
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            int? line = sf?.GetFileLineNumber();
            string? MethodName = sf?.GetMethod()?.Name;
            Type? MethodType = sf?.GetMethod()?.ReflectedType;

            try
            {
                var connection = new SqlConnection(__connectionstring);
                // A code that has no DL row, or a DL row with no linked party, both give null.
                var responseCheck = connection.ExecuteScalar<int?>("SELECT GNR.Party.PartyId AS PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE ACC.DL.Code = @Code", new { Code = value.Code });
                if (responseCheck != null)
                {
                    // Same phone model and service call as the id-based method, but with the id
                    // found through the code.
                    ViewModels.Ixvira.GenerateParty model = new()
                    {
                        Phone = value.Phone
                    };
                    var msgPartyPhone = await new IServicesGeneratePartyPhone().GeneratePartyPhone(model, (int)responseCheck);
                    if (msgPartyPhone.IsOk)
                    {
                        return msgPartyPhone.Object.ToString();
                    }
                    else
                    {
                        return msgPartyPhone.ErrorMessage;
                    }
                }
                else
                {
                    // The code, not an id, is echoed in the not-found message.
                    return $"Application Error : Party Not Found = {value.Code}";
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception($"Application Error : {ex.InnerException.Message}");
                }
                throw new Exception($"Application Error : {ex.Message}");
            }
        }
        /// <summary>
        /// The party is looked up by DL code before the address is validated, so an unknown code
        /// reports "Party Not Found" even when the address or location is also invalid.
        /// </summary>
        public async Task<string> GeneratePartyAddressByPartyCode(ViewModels.Ixvira.GeneratePartyAddressByPartyCode value)
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            int? line = sf?.GetFileLineNumber();
            string? MethodName = sf?.GetMethod()?.Name;
            Type? MethodType = sf?.GetMethod()?.ReflectedType;

            try
            {
                var connection = new SqlConnection(__connectionstring);
                var responseCheck = connection.ExecuteScalar<int?>("SELECT GNR.Party.PartyId AS PartyId FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef WHERE ACC.DL.Code = @Code", new { Code = value.Code });
                if (responseCheck != null)
                {
                    // The address allows up to 400 characters. This length check exists only in
                    // the code-based address method.
                    if (value.Address.Length > 400)
                    {
                        return "Application Error : Max Length Address : " + 400;
                    }
                    // LocationRef arrives as text and uses the same four-way missing test as the
                    // other fields.
                    if (value.LocationRef == null || value.LocationRef == "" || value.LocationRef == "null" || value.LocationRef == "NULL")
                    {
                        return "Application Error : Location Ref NULL";
                    }

                    // LocationRef is parsed with int.Parse. Non-numeric text such as "12a" throws
                    // a FormatException, which the outer catch rethrows as an "Application Error"
                    // exception.
                    ViewModels.Ixvira.GeneratePartyPartyPhonePartyAddress model = new()
                    {
                        Address = value.Address,
                        ZipCode = value.ZipCode,
                        LocationRef = int.Parse(value.LocationRef)
                    };
                    // The third argument is fixed at 0 here, while the id-based method passes the
                    // caller's IsMain.
                    var msgPartyAddress = await new IServicesGeneratePartyAddress().GeneratePartyAddress(model, (int)responseCheck, 0);
                    if (msgPartyAddress.IsOk)
                    {
                        return msgPartyAddress.Object.ToString();
                    }
                    else
                    {
                        return msgPartyAddress.ErrorMessage;
                    }
                }
                else
                {
                    // The code is echoed in the not-found message.
                    return $"Application Error : Party Not Found = {value.Code}";
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception($"Application Error : {ex.InnerException.Message}");
                }
                throw new Exception($"Application Error : {ex.Message}");
            }
        }
        /// <summary>
        /// Same flow as the code-based address method, but it confirms the id directly and skips
        /// the address length check.
        /// </summary>
        public async Task<string> GeneratePartyAddressByPartyId(ViewModels.Ixvira.GeneratePartyAddressByPartyId value)
        {
            var st = new StackTrace(true);
            var sf = st.GetFrame(0);
            int? line = sf?.GetFileLineNumber();
            string? MethodName = sf?.GetMethod()?.Name;
            Type? MethodType = sf?.GetMethod()?.ReflectedType;

            try
            {
                var connection = new SqlConnection(__connectionstring);
                // The query filters on the same PartyId that is passed to the address service
                // below, so a non-null result confirms that id.
                var responseCheck = connection.ExecuteScalar<int?>("SELECT GNR.Party.PartyId AS PartyId FROM GNR.Party WHERE  GNR.Party.PartyId = @PartyId", new { PartyId = value.PartyId });
                if (responseCheck != null)
                {
                    if (value.LocationRef == null || value.LocationRef == "" || value.LocationRef == "null" || value.LocationRef == "NULL")
                    {
                        return "Application Error : Location Ref NULL";
                    }

                    // LocationRef is parsed the same way, so non-numeric text is rethrown as an
                    // exception by the outer catch.
                    ViewModels.Ixvira.GeneratePartyPartyPhonePartyAddress model = new()
                    {
                        Address = value.Address,
                        ZipCode = value.ZipCode,
                        LocationRef = int.Parse(value.LocationRef)
                    };
                    // value.PartyId is passed instead of responseCheck; both hold the same id on
                    // this path. IsMain comes from the caller.
                    var msgPartyAddress = await new IServicesGeneratePartyAddress().GeneratePartyAddress(model, value.PartyId, value.IsMain);
                    if (msgPartyAddress.IsOk)
                    {
                        return msgPartyAddress.Object.ToString();
                    }
                    else
                    {
                        return msgPartyAddress.ErrorMessage;
                    }
                }
                else
                {
                    // The requested id is echoed back when no party row matches.
                    return $"Application Error : Party Not Found = {value.PartyId}";
                }
            }
            catch (Exception ex)
            {
                if (ex.InnerException != null)
                {
                    throw new Exception($"Application Error : {ex.InnerException.Message}");
                }
                throw new Exception($"Application Error : {ex.Message}");
            }
        }


        /// <summary>
        /// Sets four role flags on one party row, and none of the returns above calls it.
        /// </summary>
        public async Task GeneratePartyRoles(int partyRef, bool IsBroker, bool IsCustomer, bool IsEmployee, bool IsVendor)
        {
            // bool.ToString() gives "True" or "False", and SQL Server converts these quoted
            // strings to bit values 1 and 0. The partyRef int is written into the WHERE clause as
            // text.
            var storedProcedure = $"UPDATE [GNR].[Party] SET [IsVendor] = '{IsVendor.ToString()}' ,[IsBroker] = '{IsBroker.ToString()}' ,[IsEmployee] = '{IsEmployee.ToString()}' ,[IsCustomer] = '{IsCustomer.ToString()}' WHERE [PartyId] = '{partyRef.ToString()}'";
            // The UPDATE text is passed with a null parameter object, so all values come from the
            // string itself.
            await Database.DapperEntities.ExecuteWitoutReturnAsync(storedProcedure, __connectionstring, null);
        }
    }
}
