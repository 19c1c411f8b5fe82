/*
 * Creates a party record from a GenerateParty request inside one SQL transaction and reports
 * expected failures as strings rather than exceptions. PostParty validates field lengths and
 * required values, loads the configuration, opens a transaction, then branches on Type: 1 requires
 * a last name and checks the full name for duplicates, while 2 checks the name alone. Each branch
 * creates a DL record, then the party using the DL id, then extra data, an optional phone and an
 * optional address using the party id, and commits only after all of these succeed. Success
 * returns the party id, an ampersand and the DL message; failures return text starting with
 * "Application Error".
 */
using System;
using System.Data;
using System.Threading.Tasks;
using System.Data.SqlClient;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Services.ACC;
using LorviVan.Services.FMK;
using LorviVan.Services.GNR;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.GNR;

public partial class RepositoryParty
{
    /// <summary>
    /// The result string is either an error message or the new party id joined by "&amp;" to the DL
    /// call's ErrorMessage, so a party id of 57 with a null DL message gives "57&amp;". Callers
    /// must tell the two apart by the "Application Error" prefix.
    /// </summary>
    public async Task<string> PostParty(GenerateParty value)
    {
        #region Connection

        // The connection is created and opened outside the try, so the finally block below can
        // always reach it and close it.
        var connection = new SqlConnection(Connection.SepiNornevel());
        if (connection.State == ConnectionState.Closed)
            await connection.OpenAsync();

        #endregion

        // The finally block closes the connection on every exit: validation returns, branch
        // returns and the rethrow from the outer catch.
        try
        {
            try
            {
                #region Validate

                // A null Address makes the lifted comparison false, so a missing address passes
                // and only a 401-character or longer one is rejected.
                if (value.Address?.Length > 400)
                {
                    return "Application Error : Max Length Address :" + 400;
                }

                // Zero and null share one message; any other out-of-range value falls through to
                // the range check below.
                if (value.Type is 0 or null)
                {
                    return "Application Error : Type Is Not Null or Zero";
                }

                // After this check Type is exactly 1 or 2; for example, a Type of 3 is rejected
                // here with the range message.
                if (value.Type is > 2 or < 1)
                {
                    return "Application Error : Type Range 1 or 2 ";
                }

                // The literal strings "NULL" and "null" count as missing, the same as an empty or
                // null Name.
                if (value.Name is "" or null or "NULL" or "null")
                {
                    return "Application Error : Name Is Not Null or Empty";
                }

                // Name is already known to be non-null here, so this check only enforces the
                // 250-character limit.
                if (value.Name?.Length > 250)
                {
                    return "Application Error : Max Length Name : " + 250;
                }

                if (value.LastName is not null && value.LastName.Length > 250)
                {
                    return "Application Error : Max Length LastName : " + 250;
                }

                if (value.IdentificationCode is not null && value.IdentificationCode.Length > 40)
                {
                    return "Application Error : Max Length IdentificationCode : " + 40;
                }

                if (value.EconomicCode is not null && value.EconomicCode.Length > 40)
                {
                    return "Application Error : Max Length EconomicCode : " + 40;
                }

                if (value.RegistrationCode is not null && value.RegistrationCode.Length > 40)
                {
                    return "Application Error : Max Length RegistrationCode : " + 40;
                }

                #endregion

                // The configuration is loaded before any transaction starts, so a null
                // configuration returns without a transaction to undo.
                var configuration = NornevelConfiguration.GetNornevelConfiguration();

                if (configuration is null)
                    return "Application Error : Config Null";

                // Every service call below receives this same connection and transaction, so their
                // inserts are committed or rolled back together.
                var transaction = await connection.BeginTransactionAsync();

                #region ArabicConvertor

                // The name is converted once here, and both branches use the converted form for
                // the duplicate check and the DL record.
                var name = LanguageConvertor.ArabicConvertor(value.Name);

                #endregion

                // Only 1 and 2 can reach this point because of the range validation above.
                switch (value.Type)
                {
                    case 1:
                    {
                        #region LastName

                        // The conversion runs before the mandatory check, but the check itself
                        // tests the original LastName value.
                        string lastName = LanguageConvertor.ArabicConvertor(value.LastName);
                        if (value.LastName is null or "" or "null" or "NULL")
                        {
                            await connection.CloseAsync();
                            return "Application Error : In real mode, entering the last name is mandatory";
                        }

                        #endregion

                        try
                        {
                            #region Registered customer

                            // The duplicate check uses the converted last name, a space, then the
                            // converted name, so a last name "B" and a name "A" are checked as "B
                            // A".
                            if (_servicesAutomation.GetCheckFullNameTrans(lastName + " " + name, connection, transaction))
                            {
                                // The message reports the original, unconverted Name and LastName.
                                return "Application Error : This Name Has Exist In DL : " + value.Name + " " + value.LastName;
                            }

                            #endregion

                            #region Create ACC

                            // In this branch the call receives the phone as its fourth argument
                            // and the converted last name as its last argument.
                            var messageDl = await new IServicesGenerateDL().GenerateDLTrans(configuration, name,
                                value.Code ?? null, value.Phone, connection, transaction, lastName);

                            #endregion

                            // The DL record must succeed before the party is created, because the
                            // party needs the DL id.
                            if (messageDl.IsOk)
                            {
                                #region GNR

                                // The party carries the converted names and copies the
                                // identification, economic and registration codes unchanged.
                                var party = new GenerateParty
                                {
                                    Type = value.Type,
                                    IdentificationCode = value.IdentificationCode ?? null,
                                    EconomicCode = value.EconomicCode ?? null,
                                    RegistrationCode = value.RegistrationCode ?? null,
                                    LastName = lastName,
                                    Name = name,
                                    Phone = value.Phone
                                };

                                // The DL id comes from int.Parse on the result Object, so a
                                // non-numeric value throws FormatException, which the branch catch
                                // turns into a result string.
                                var message = await new IServicesGenerateParty().GeneratePartyTrans(party, configuration,
                                    int.Parse(messageDl.Object.ToString()), value.Phone, connection, transaction);

                                if (message.IsOk)
                                {
                                    // Extra data is keyed by the new party id and a fixed
                                    // type-name string; a failure here rolls back the DL and party
                                    // inserts as well.
                                    var generateExtraData = await
                                        new IServicesGenerateExtraData().GenerateExtraDataTrans(int.Parse(message.Object.ToString()),
                                            "SG.General.PartyManagement.Common.DsParty", connection, transaction);
                                    if (!generateExtraData.IsOk)
                                    {
                                        // The rollback comes before the close, so the uncommitted
                                        // DL and party rows are discarded.
                                        await transaction.RollbackAsync();
                                        await connection.CloseAsync();
                                        return "Application Error : Extra Data Inserted Failed : " + generateExtraData.ErrorMessage;
                                    }

                                    // The phone row is written only when Phone has a real value;
                                    // the same four missing-value forms as Name are skipped.
                                    if (value.Phone is not (null or "" or "null" or "NULL"))
                                    {
                                        var servicesPartyPhone = await
                                            new IServicesGeneratePartyPhone().GeneratePartyPhoneTrans(party
                                                    , int.Parse(message.Object.ToString())
                                                , connection, transaction);
                                        if (!servicesPartyPhone.IsOk)
                                        {
                                            await transaction.RollbackAsync();
                                            await connection.CloseAsync();
                                            return "Application Error : Party Phone Inserted Failed : " + servicesPartyPhone.ErrorMessage;
                                        }
                                    }

                                    // The address step runs unless the text form of LocationRef is
                                    // empty or the literal "null" or "NULL"; it receives the whole
                                    // request and the new party id.
                                    if (value.LocationRef.ToString() is not ("" or "null" or "NULL"))
                                    {
                                        var servicesPartyAddress = await
                                            new IServicesGeneratePartyAddress().GeneratePartyAddressTrans(value,
                                                int.Parse(message.Object.ToString()), 1, connection,
                                                transaction);
                                        if (!servicesPartyAddress.IsOk)
                                        {
                                            await transaction.RollbackAsync();
                                            await connection.CloseAsync();
                                            return "Application Error : Party Address Inserted Failed : " + servicesPartyAddress.ErrorMessage;
                                        }
                                    }

                                    // The commit comes only after the DL, party, extra data, phone
                                    // and address steps have all succeeded.
                                    await transaction.CommitAsync();
                                    await connection.CloseAsync();
                                    // For example, a party id of 57 and a DL message of "ok" give
                                    // "57&ok".
                                    return message.Object?.ToString() + "&" + messageDl.ErrorMessage;
                                }

                                await transaction.RollbackAsync();
                                await connection.CloseAsync();
                                return "Application Error : Party Inserted Failed : " + message.ErrorMessage;

                                #endregion
                            }

                            await transaction.RollbackAsync();
                            await connection.CloseAsync();
                            return "Application Error : DL Inserted Failed : " + messageDl.ErrorMessage;
                        }
                        catch (Exception e)
                        {
                            // The inner exception's message is preferred when present, since it
                            // usually holds the database error text.
                            if (e.InnerException != null)
                                return "Application Error RollBack : " + e.InnerException.Message;
                            return "Application Error RollBack : " + e.Message;
                        }
                    }
                    // Type 2 does not require a last name, and the duplicate check uses the
                    // converted name alone.
                    case 2:
                    {
                        try
                        {
                            #region Registered customer

                            if (_servicesAutomation.GetCheckFullNameTrans(name, connection, transaction))
                            {
                                return "Application Error : This Name Has Exist In DL : " + value.Name + " " + value.LastName;
                            }

                            #endregion

                            #region Create ACC

                            // Without a usable last name, a single space is used instead of an
                            // empty value.
                            var lastName = " ";
                            if (value.LastName is not (null or "" or "NULL" or "null"))
                            {
                                lastName = LanguageConvertor.ArabicConvertor(value.LastName ?? " ");
                            }

                            // Unlike the Type 1 call, this one passes the last name as the fourth
                            // argument and an empty string as the last.
                            var messageDl = await new IServicesGenerateDL().GenerateDLTrans(configuration, name,
                                value.Code ?? null, lastName, connection, transaction, "");

                            #endregion

                            if (messageDl.IsOk)
                            {
                                #region GNR

                                // This party is built from the original Name and LastName rather
                                // than the converted values.
                                var party = new GenerateParty
                                {
                                    Type = value.Type,
                                    IdentificationCode = value.IdentificationCode ?? null,
                                    EconomicCode = value.EconomicCode ?? null,
                                    RegistrationCode = value.RegistrationCode ?? null,
                                    LastName = value.LastName,
                                    Name = value.Name,
                                    Phone = value.Phone
                                };

                                // The same int.Parse of the DL result Object applies here as in
                                // the Type 1 branch.
                                var message = await new IServicesGenerateParty().GeneratePartyTrans(party, configuration,
                                    int.Parse(messageDl.Object.ToString()), value.Phone, connection, transaction);

                                if (message.IsOk)
                                {
                                    // The extra data, phone and address steps follow the same
                                    // order and use the same party id as in the Type 1 branch.
                                    var generateExtraData = await
                                        new IServicesGenerateExtraData().GenerateExtraDataTrans(int.Parse(message.Object.ToString()),
                                            "SG.General.PartyManagement.Common.DsParty", connection, transaction);
                                    if (!generateExtraData.IsOk)
                                    {
                                        await transaction.RollbackAsync();
                                        await connection.CloseAsync();
                                        return "Application Error : Extra Data Inserted Failed : " + generateExtraData.ErrorMessage;
                                    }

                                    if (value.Phone is not (null or "" or "null" or "NULL"))
                                    {
                                        var servicesPartyPhone = await
                                            new IServicesGeneratePartyPhone().GeneratePartyPhoneTrans(party
                                                    , int.Parse(message.Object.ToString())
                                                , connection, transaction);
                                        if (!servicesPartyPhone.IsOk)
                                        {
                                            await transaction.RollbackAsync();
                                            await connection.CloseAsync();
                                            return "Application Error : Party Phone Inserted Failed : " + servicesPartyPhone.ErrorMessage;
                                        }
                                    }

                                    if (value.LocationRef.ToString() is not ("" or "null" or "NULL"))
                                    {
                                        var servicesPartyAddress = await
                                            new IServicesGeneratePartyAddress().GeneratePartyAddressTrans(value,
                                                int.Parse(message.Object.ToString()), 1, connection,
                                                transaction);
                                        if (!servicesPartyAddress.IsOk)
                                        {
                                            await transaction.RollbackAsync();
                                            await connection.CloseAsync();
                                            return "Application Error : Party Address Inserted Failed : " + servicesPartyAddress.ErrorMessage;
                                        }
                                    }

                                    // The commit in this branch also comes only after every step
                                    // has succeeded.
                                    await transaction.CommitAsync();
                                    await connection.CloseAsync();
                                    return message.Object?.ToString() + "&" + messageDl.ErrorMessage;
                                }

                                await connection.CloseAsync();
                                return "Application Error : Party Inserted Failed : " + message.ErrorMessage;

                                #endregion
                            }

                            await connection.CloseAsync();
                            // A DL failure whose message contains SQL Server's duplicate-key text
                            // is reported as a short fixed code instead of the raw database
                            // message.
                            if (messageDl.ErrorMessage.Contains("Cannot insert duplicate key"))
                                return "Application Error : CantInsertDuplicateCode";
                            return "Application Error : DL Inserted Failed : " + messageDl.ErrorMessage;
                        }
                        catch (Exception e)
                        {
                            // The inner message is preferred when present; the connection is
                            // closed on both paths before returning.
                            if (e.InnerException != null)
                            {
                                await connection.CloseAsync();
                                return "Application Error RollBack : " + e.InnerException.Message;
                            }

                            await connection.CloseAsync();
                            return "Application Error RollBack : " + e.Message;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions thrown outside the branch catches, such as from the duplicate-check
                // service setup or the transaction start, are rethrown as a new Exception carrying
                // the inner message when one exists.
                if (e.InnerException != null)
                    throw new Exception("Application Error : " + e.InnerException.Message);
                throw new Exception("Application Error : " + e.Message);
            }
        }
        finally
        {
            // This runs after every return and after the rethrow above, so the connection is
            // closed even when a branch has already closed it.
            await connection.CloseAsync();
        }

        // Fallback result for any path that leaves the switch without returning.
        return "Application Error : Config Null";
    }
}
