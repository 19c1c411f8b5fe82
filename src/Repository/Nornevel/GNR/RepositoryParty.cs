/*
 * Reads party records from SQL Server through Dapper, and updates one party phone. The records
 * come from GNR.Party, its phones and addresses, and the matching ACC.DL code. Each method opens
 * its own connection and shares no state, so the methods can be called in any order. Every method
 * except GetPartyByCode connects with __connectionstring. The list queries return an empty list
 * rather than null when nothing matches. Failures are reported in different ways: the phone update
 * returns a status string, the identification-code lookup returns null, and GetPartyByCode
 * rethrows with an "Application Error : " prefix.
 */
using Dapper;
using Microsoft.AspNetCore.Http;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Security.Claims;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;
using System.Net.Http;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        /// <summary>
        /// Reports every outcome as a string instead of throwing, so callers must read the text.
        /// Only "Success" means the statement ran, and each rejection starts with "Application
        /// Error".
        /// </summary>
        public string UpdatePartyPhoneByPartyPhoneRef(UpdatePartyPhoneByPartyPhoneRef value)
        {
            try
            {
                if (value.PartyPhoneId != null)
                {
                    if (value.Phone != null)
                    {
                        // The 20-character limit is checked here before any database call. A
                        // 21-character phone therefore returns the error without opening a
                        // connection.
                        if (value.Phone.Length > 20)
                        {
                            return "Application Error : Phone Max Length 20 Character";
                        }

                        // Only PartyPhoneId and Phone are copied into the parameter object, so
                        // @Phone and @PartyPhoneId are the only values the statement can bind.
                        var dyParam = new DynamicParameters(new UpdatePartyPhoneByPartyPhoneRef
                        {
                            PartyPhoneId = value.PartyPhoneId,
                            Phone = value.Phone
                        });
                        var count = new SqlConnection(__connectionstring).ExecuteScalar("UPDATE [GNR].[PartyPhone] SET Phone = @Phone WHERE PartyPhoneId = @PartyPhoneId", param: dyParam);


                        // An UPDATE produces no result set, so ExecuteScalar returns null and the
                        // method reports "Success". "Success" means only that no exception was
                        // thrown. An id that matches no row also ends here.
                        return count == null ? "Success" : "Application Error On Query = " + count?.ToString();
                    }
                    return "Application Error : Phone Required";

                }
                return "Application Error :  PartyPhoneId Required";

            }
            catch (Exception ex)
            {
                // Exceptions from opening the connection or running the statement are turned into
                // a returned message rather than passed to the caller.
                return "Application Error :  Exception " + ex.Message;
            }

        }

        /// <summary>
        /// The INNER JOIN keeps only parties whose DLRef matches an ACC.DL row, and Code comes from
        /// that row. Parties without a DL row are not returned.
        /// </summary>
        public async Task<List<Party>> GetParty()
        {

            var dapper = await DapperEntities.ReturnListQuery<Model.Nornevel.Party>("SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, ACC.DL.Code FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId", __connectionstring, null);
            var _Dapper = dapper.ToList();

            // Gives the caller an empty list instead of null when the query finds no rows.
            return _Dapper.Any() ? _Dapper : new List<Party>();
        }
        /// <summary>
        /// Returns the rows numbered from limited to page inclusive, so limited is the first row
        /// number and page the last. For example, limited = 1 and page = 50 returns row numbers 1
        /// through 50. When date is given, only parties modified after it are counted before
        /// numbering.
        /// </summary>
        public List<Party> GetPartyLimited(int limited, int page, string date)
        {
            string _query = "";

            var con = new SqlConnection(__connectionstring);
            if (date != null)
            {
                // ROW_NUMBER is applied after the LEFT JOINs to phones and addresses. A party with
                // 2 phones and 2 addresses therefore takes 4 row numbers, and a page can end
                // partway through one party. PartyId > 0 leaves out rows with non-positive ids.
                _query = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY GNR.Party.PartyId) AS RowNum, GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.BrokerGroupingRef, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.IsCustomer, GNR.Party.CustomerCategoryForTax, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.Guid, GNR.Party.CustomerRemaining, GNR.PartyPhone.IsMain AS PhoneIsMain, GNR.PartyPhone.Phone, GNR.PartyAddress.IsMain AS AddressIsMain, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, ACC.DL.Code FROM GNR.Party LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef WHERE (GNR.Party.PartyId > 0) AND (GNR.Party.LastModificationDate > @date) ) SELECT PartyId, Type, Name, LastName, EconomicCode, IdentificationCode, Website, Email, DLRef, IsInBlacklist, IsVendor, VendorGroupingRef, IsBroker, CommissionRate, BrokerOpeningBalance, BrokerOpeningBalanceType, IsEmployee, IsCustomer, SalespersonPartyRef, DiscountRate, MaximumCredit, CustomerGroupingRef, Version, Creator, CreationDate, LastModifier, LastModificationDate, CustomerCategoryForTax, RegistrationCode, HasCredit, CreditCheckingType, CustomerRemaining, BirthDate, MarriageDate, BrokerGroupingRef, Guid, Code, Phone, Address,LocationRef, ZipCode FROM NumberedRows WHERE RowNum BETWEEN " + limited + " AND " + page;

            }
            else
            {
                // Same query as the dated branch but without the LastModificationDate filter. The
                // @date parameter passed below is then not referenced.
                _query = "WITH NumberedRows AS ( SELECT ROW_NUMBER() OVER (ORDER BY GNR.Party.PartyId) AS RowNum, GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.BrokerGroupingRef, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.IsCustomer, GNR.Party.CustomerCategoryForTax, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.Guid, GNR.Party.CustomerRemaining, GNR.PartyPhone.IsMain AS PhoneIsMain, GNR.PartyPhone.Phone, GNR.PartyAddress.IsMain AS AddressIsMain, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, ACC.DL.Code FROM GNR.Party LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef WHERE GNR.Party.PartyId > 0 ) SELECT PartyId, Type, Name, LastName, EconomicCode, IdentificationCode, Website, Email, DLRef, IsInBlacklist, IsVendor, VendorGroupingRef, IsBroker, CommissionRate, BrokerOpeningBalance, BrokerOpeningBalanceType, IsEmployee, IsCustomer, SalespersonPartyRef, DiscountRate, MaximumCredit, CustomerGroupingRef, Version, Creator, CreationDate, LastModifier, LastModificationDate, CustomerCategoryForTax, RegistrationCode, HasCredit, CreditCheckingType, CustomerRemaining, BirthDate, MarriageDate, BrokerGroupingRef, Guid, Code, Phone, Address,LocationRef, ZipCode FROM NumberedRows WHERE RowNum BETWEEN " + limited + " AND " + page;

            }
            var _PartytQuery = con.Query<Model.Nornevel.Party>(_query, new { date });
            // The rows are paged by PartyId in SQL, and only then is the returned page re-sorted
            // in memory by LastModificationDate. The sort changes the order within the page, not
            // which rows it contains.
            var _PartyQueryList = _PartytQuery.OrderBy(c => c.LastModificationDate).ToList();

            if (!_PartyQueryList.Any())
            {
                return new List<Party>();
            }

            return _PartyQueryList;
        }

        /// <summary>
        /// A null id becomes an empty string before binding. The INNER JOIN to ACC.DL means a party
        /// without a matching DL row is not found.
        /// </summary>
        public async Task<List<Party>> GetPartyByPartyRef(object id)
        {

            List<Party> _Dapper;
            // await using disposes the connection once the query has been read into a list, so the
            // list is used after the connection is closed.
            await using (var con = new SqlConnection(__connectionstring))
            {
                var dapper = await con.QueryAsync<Model.Nornevel.Party>("SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, ACC.DL.Code FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.Party.PartyId = @id", new { id = id?.ToString() ?? "" });
                _Dapper = dapper.ToList();
            }

            return _Dapper.Any() ? _Dapper : new List<Party>();
        }

        /// <summary>
        /// Returns a single Party, or null when no party has this IdentificationCode or when any
        /// step throws. Callers therefore cannot tell "not found" from a failure.
        /// </summary>
        public Party GetPartyByIdentificationCode(object id)
        {
            try
            {
                var party = new Party();
                SqlConnection con = new SqlConnection(__connectionstring);

                string sql_query = "SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, ACC.DL.Code FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.Party. [IdentificationCode] = @id";

                // QueryFirstOrDefault takes only the first matching row if several parties share
                // the code.
                Party _QueryResult = con.QueryFirstOrDefault<Party>(sql_query, new { id = id?.ToString() ?? "" });
                if (_QueryResult != null)
                {
                    party = _QueryResult;

                    // The phone and address lookups reuse the same connection and key on the
                    // PartyId found above.
                    string sql_query_phone = "SELECT IsMain, Type, Phone FROM GNR.PartyPhone WHERE (PartyRef = @partyRef)";
                    var partyPhone = con.Query<PartyPhone>(sql_query_phone, new { partyRef = _QueryResult.PartyId }).ToList();
                    var singlePartyPhone = new PartyPhone();
                    if (partyPhone != null && partyPhone.Count > 0)
                    {
                        // Prefers a phone marked IsMain == 1 and otherwise takes the first row
                        // returned. For example, with phones [IsMain 0 "A", IsMain 1 "B"] the
                        // Party gets "B", and with [IsMain 0 "A"] it gets "A".
                        singlePartyPhone = partyPhone.Exists(t => t.IsMain == 1) ? partyPhone.Where(t => t.IsMain == 1).FirstOrDefault() : partyPhone.FirstOrDefault();
                        party.Phone = singlePartyPhone.Phone;
                    }

                    string sql_query_address = "SELECT IsMain, Type, Address, LocationRef, ZipCode FROM GNR.PartyAddress WHERE (PartyRef = @partyRef)";
                    var partyAddress = con.Query<PartyAddress>(sql_query_address, new { partyRef = _QueryResult.PartyId }).ToList();
                    var singlePartyAddress = new PartyAddress();
                    // When the party has no address rows, Address and ZipCode keep whatever the
                    // Party query mapped, and the empty PartyAddress is not used.
                    if (partyAddress != null && partyAddress.Count > 0)
                    {
                        // Follows the same IsMain-first rule as the phone, and copies Address and
                        // ZipCode from the chosen row. LocationRef is read but not copied onto the
                        // Party.
                        singlePartyAddress = partyAddress.Exists(t => t.IsMain == 1) ? partyAddress.Where(t => t.IsMain == 1).FirstOrDefault() : partyAddress.FirstOrDefault();
                        party.Address = singlePartyAddress.Address;
                        party.ZipCode = singlePartyAddress.ZipCode;
                    }
                    return party;
                }
                else
                {
                    return null;
                }


            }
            catch (Exception)
            {
                return null;
            }

        }


        /// <summary>
        /// Looks up parties by their ACC.DL code into PartyViewModels. Unlike the other lookups, it
        /// throws on bad input and on query failure instead of returning an empty result.
        /// </summary>
        public async Task<List<PartyViewModels>> GetPartyByCode(object id)
        {
            StackTrace st = new StackTrace(true);
            StackFrame frame = st.GetFrame(0);
            int line = frame.GetFileLineNumber();
            string _methodName = frame.GetMethod().Name;
            Type _reflectedType = frame.GetMethod().ReflectedType;

            try
            {
                // The `as string` checks only reject a string id that is "", "NULL" or "null". Any
                // non-string id passes through and is bound by its ToString value.
                if (id == null || id as string == "" || id as string == "NULL" || id as string == "null")
                {
                    // This exception is caught by the catch block below and wrapped again. The
                    // caller therefore sees "Application Error : Application Error : Please Enter
                    // PartyCode".
                    throw new Exception("Application Error : Please Enter PartyCode");
                }

                // This method reads through Connection.SepiNornevel(), not through
                // __connectionstring like the rest of the class.
                await using (SqlConnection con = new SqlConnection(LorviVan.Database.Connection.SepiNornevel()))
                {
                    con.Open();
                    // The WHERE clause on ACC.DL.Code discards the null-DL rows the RIGHT OUTER
                    // JOIN would add, so only parties with a matching DL code are returned. SELECT
                    // * from both tables maps every column whose name matches a PartyViewModels
                    // property.
                    var userGroupOfGeneralGroup = await con.QueryAsync<PartyViewModels>("SELECT GNR.Party.*, ACC.DL.* FROM ACC.DL RIGHT OUTER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef  Where ACC.DL.Code = @id", new { id = id?.ToString() });
                    var _query = userGroupOfGeneralGroup.ToList();
                    con.Close();

                    return _query.Any() ? _query : new List<PartyViewModels>();
                }
            }
            catch (Exception exp)
            {
                // When an inner exception exists, its message is used instead of the outer one.
                // Either way the original exception object is not kept as the new exception's
                // inner exception.
                if (exp.InnerException != null)
                {
                    throw new Exception("Application Error : " + exp.InnerException.Message);
                }
                else
                {
                    throw new Exception("Application Error : " + exp.Message);
                }
            }
        }


        /// <summary>
        /// The INNER JOIN to GNR.Location drops addresses whose LocationRef has no Location row.
        /// Title and Code come from that Location row.
        /// </summary>
        public async Task<List<PartyAddress>> GetPartyAddress()
        {
            // Ordering by PartyAddressId descending puts the highest ids first.
            var dapper = await DapperEntities.ReturnListQuery<Model.Nornevel.PartyAddress>("SELECT GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.PartyRef, GNR.PartyAddress.IsMain, GNR.PartyAddress.Type, GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, GNR.PartyAddress.Adress_En, GNR.PartyAddress.Version, GNR.Location.Title, GNR.Location.Code FROM GNR.PartyAddress INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId order by GNR.PartyAddress.PartyAddressId desc", __connectionstring, null);
            var _Dapper = dapper.ToList();

            return _Dapper.Any() ? _Dapper : new List<PartyAddress>();
        }
        /// <summary>
        /// Returns one row per phone of the party with this DL code, with the party columns
        /// repeated on each row. A party with no phones still yields one row whose phone columns
        /// are null, because of the LEFT OUTER JOIN.
        /// </summary>
        public async Task<List<Party>> GetPartyPartyPhoneByCode(object id)
        {

            List<Party> _Dapper;
            await using (var con = new SqlConnection(__connectionstring))
            {
                // The phone Type and Version columns are aliased Expr1 and Expr2 so they do not
                // collide with the party's own Type and Version columns in the result.
                var dapper = await con.QueryAsync<Model.Nornevel.Party>("SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.SubType, GNR.Party.Name, GNR.Party.LastName, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.BrokerGroupingRef, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.CustomerCategoryForTax, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.Guid, GNR.Party.CustomerRemaining, GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.PartyRef, GNR.PartyPhone.IsMain, GNR.PartyPhone.Type AS Expr1, GNR.PartyPhone.Phone, GNR.PartyPhone.Version AS Expr2, ACC.DL.Code FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef  Where ACC.DL.Code = @id", new { id = id?.ToString() ?? "" });
                _Dapper = dapper.ToList();
            }

            return _Dapper.Any() ? _Dapper : new List<Party>();
        }

        /// <summary>
        /// Same shape as GetPartyPartyPhoneByCode, including one row per phone and the Expr1 and
        /// Expr2 aliases. The filter is on GNR.Party.IdentificationCode instead of the DL code.
        /// </summary>
        public async Task<List<Party>> GetPartyPartyPhoneByIdentificationCode(object id)
        {

            List<Party> _Dapper;
            await using (var con = new SqlConnection(__connectionstring))
            {
                var dapper = await con.QueryAsync<Model.Nornevel.Party>("SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.SubType, GNR.Party.Name, GNR.Party.LastName, GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.RegistrationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.BrokerGroupingRef, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.CustomerCategoryForTax, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.Guid, GNR.Party.CustomerRemaining, GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.PartyRef, GNR.PartyPhone.IsMain, GNR.PartyPhone.Type AS Expr1, GNR.PartyPhone.Phone, GNR.PartyPhone.Version AS Expr2, ACC.DL.Code FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef  Where GNR.Party.IdentificationCode = @id", new { id = id?.ToString() ?? "" });
                _Dapper = dapper.ToList();
            }

            // An empty list is returned when no party has this IdentificationCode or the party has
            // no matching ACC.DL row.
            return _Dapper.Any() ? _Dapper : new List<Party>();
        }
    }
}
