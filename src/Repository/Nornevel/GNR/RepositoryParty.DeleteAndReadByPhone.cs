/*
 * Deletes a party and the rows tied to it, deletes a single party address, and reads parties
 * joined with their phones, addresses, ledger record and grouping. The delete methods report their
 * outcome as a string, either "Success" or a message prefixed with "Application Error : ", and do
 * not throw. The read methods run their SQL through DapperEntities.ReturnListQuery with the
 * class's connection string and map each joined row onto a flat Party object. The phone-based
 * company lookup also runs a second query on the first match's grouping reference and attaches the
 * result to every returned party.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels;
using LorviVan.ViewModels.Nornevel;
using LorviVan.ViewModels.Ixvira;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace LorviVan.Repository.Nornevel.GNR
{
    public partial class RepositoryParty
    {
        #region Delete
        /// <summary>
        /// Refuses to delete when the party id is not found or when any quotation names the party
        /// as customer. It then removes the party, its DL record, phones, addresses and extra-data
        /// rows inside one transaction. A null partyId makes the first lookup match nothing, so the
        /// method returns the not-found message.
        /// </summary>
        public string DeleteParty(int? partyId)
        {

            // Any exception, including one from a failed delete, is turned into an error string,
            // and the inner exception's message is preferred when there is one.
            try
            {
                string _Query = "SELECT * FROM [GNR].[Party] WHERE PartyId = @partyId";
                using (var _SqlConnection = new SqlConnection(__connectionstring))
                {
                    // The checks before Open run on the still-closed connection, which Dapper
                    // opens and closes around each query itself.
                    var _GetQuery = _SqlConnection.QueryFirstOrDefault<ViewModelsParty>(_Query, new { partyId });
                    if (_GetQuery == null) { return "Application Error : CantFindPartyId"; }
                    string _QuotationQuery = "SELECT * FROM [SLS].[Quotation] WHERE CustomerPartyRef = @partyId";
                    var _QuotationQueryGet = _SqlConnection.QueryFirstOrDefault<UpdateQuotationByNumber>(_QuotationQuery, new { partyId });
                    if (_QuotationQueryGet != null) { return "Application Error : CantDeletePartyBecausePartyHasAQuotation"; }
                    // The DL id is read before the transaction starts, because the party row that
                    // links to it is deleted first. The result is null when the party has no DLRef
                    // or no matching DL row.
                    string _PartyQuery = "SELECT ACC.DL.DLId FROM GNR.Party INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId WHERE (GNR.Party.PartyId = @partyId)";
                    var _PartyQueryGet = _SqlConnection.QueryFirstOrDefault<int?>(_PartyQuery, new { partyId });
                    // BeginTransaction needs an open connection, and the earlier Dapper calls
                    // leave it closed.
                    _SqlConnection.Open();
                    // If any delete throws before Commit, disposing the uncommitted transaction
                    // rolls back every delete in it.
                    using var _Transaction = _SqlConnection.BeginTransaction();
                    string _QueryDeletePartyQuery = "DELETE FROM [GNR].[Party] WHERE PartyId = @partyId";
                    // ExecuteScalar is used only to run the DELETE statements, and their returned
                    // values are not read.
                    var _QueryDeletePartyQueryGet = _SqlConnection.ExecuteScalar(_QueryDeletePartyQuery, new { partyId }, _Transaction);
                    string _QueryDelDLQuery = "DELETE FROM [ACC].[DL] WHERE DLId = @dlId";
                    // When the DL id is null, "DLId = NULL" matches no row under SQL Server's
                    // default null comparison, so no DL row is deleted.
                    var _QueryDelDLQueryGet = _SqlConnection.ExecuteScalar(_QueryDelDLQuery, new { dlId = _PartyQueryGet }, _Transaction);
                    string _Phone = "DELETE FROM [GNR].[PartyPhone] WHERE PartyRef = @partyId";
                    var _PhoneQueryGet = _SqlConnection.ExecuteScalar(_Phone, new { partyId }, _Transaction);
                    string _Address = "DELETE FROM [GNR].[PartyAddress] WHERE PartyRef = @partyId";
                    var _AddressQueryGet = _SqlConnection.ExecuteScalar(_Address, new { partyId }, _Transaction);
                    // Extra-data rows are matched by the party id together with a fixed entity
                    // type name, so rows of other entity types that share the same id are kept.
                    string _ExtraData = "DELETE FROM [FMK].[ExtraData] WHERE [FMK].[ExtraData].EntityRef = @partyId AND [FMK].[ExtraData].EntityTypeName = 'SG.General.PartyManagement.Common.DsParty'";
                    var _ExtraDataQueryGet = _SqlConnection.ExecuteScalar(_ExtraData, new { partyId }, _Transaction);
                    _Transaction.Commit();
                }
                // Reached only after Commit or an early validation return inside the block, so
                // "Success" means every delete in the transaction was committed.
                return "Success";
            }
            catch (Exception ex) { return (ex.InnerException != null ? "Application Error : " + ex.InnerException.Message : "Application Error : " + ex.Message); }

        }
        /// <summary>
        /// Checks that the address exists, then deletes that single row without a transaction,
        /// since only one table is touched.
        /// </summary>
        public string DeletePartyAddressByPartyAddressId(int? partyAddressId)
        {
            try
            {
                string _Query = "SELECT * FROM [GNR].[PartyAddress] WHERE PartyAddressId = @partyAddressId";
                using (var _SqlConnection = new SqlConnection(__connectionstring))
                {
                    var _GetQuery = _SqlConnection.QueryFirstOrDefault<PartyAddress>(_Query, new { partyAddressId });
                    if (_GetQuery == null) { return "Application Error : CantFindPartyAddressId"; }
                    string _QueryDelete = "DELETE FROM [GNR].[PartyAddress] WHERE PartyAddressId = @partyAddressId";
                    // A plain DELETE returns no result set, so ExecuteScalar normally yields null.
                    // Any non-null value is reported as an error with its text, even though the
                    // delete has already run by then.
                    var _QueryDeleteGet = _SqlConnection.ExecuteScalar(_QueryDelete, new { partyAddressId });
                    if (_QueryDeleteGet != null) { return "Application Error : " + _QueryDeleteGet?.ToString(); }
                }
                return "Success";
            }
            catch (Exception ex) { return (ex.InnerException != null ? "Application Error : " + ex.InnerException.Message : "Application Error : " + ex.Message); }
        }
        #endregion Delete

        #region Get
        /// <summary>
        /// Returns one Party per combination of the party's addresses and phones, because both are
        /// left-joined. For example, a party with 2 addresses and 3 phones yields 6 rows. A party
        /// with neither yields 1 row whose phone and address fields are null.
        /// </summary>
        public async Task<List<Party>> GetPartyPartyPhonePartyAddressByPartyRef(object id)
        {
            var _queryString = "SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title, GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address FROM GNR.Party LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.Party.PartyId = @id";
            // The id is passed as a string, so any object whose ToString gives the numeric id
            // works. A null id becomes a null parameter, which matches no party.
            var _ListQuery = await DapperEntities.ReturnListQuery<Party>(_queryString, this.__connectionstring, new { id = id?.ToString() });
            var _result = _ListQuery.ToList();
            // Either branch returns a list, which is empty when nothing matched, so callers never
            // receive null.
            return _result.Any() ? _result : new List<Party>();
        }
        /// <summary>
        /// Filtering on PartyPhone.Phone keeps only phone rows equal to the given value, which
        /// makes the phone join act as an inner join. Each matching party still repeats once per
        /// address, and the grouping's type, code and title are added under aliased column names.
        /// </summary>
        public async Task<List<Party>> GetPartyPartyPhonePartyAddressByPhone(object id)
        {
            var _queryString = "SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title, GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address, GNR.Grouping.EntityType AS GroupingEntityType, GNR.Grouping.Code AS GroupingCode, GNR.Grouping.Title AS GroupingTitle FROM GNR.Party LEFT OUTER JOIN GNR.Grouping ON GNR.Party.CustomerGroupingRef = GNR.Grouping.GroupingID LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.PartyPhone.Phone = @id";
            var _ListQuery = await DapperEntities.ReturnListQuery<Party>(_queryString, this.__connectionstring, new { id = id?.ToString() });
            var _result = _ListQuery.ToList();
            return _result.Any() ? _result : new List<Party>();
        }
        /// <summary>
        /// Finds parties by phone as the lookup above does, then returns trimmed copies that carry
        /// a generated SMS code and the full member list of the first match's customer grouping.
        /// </summary>
        public async Task<List<Party>> GetPartyPartyPhonePartyAddressByPhoneByCompany(object id, string name)
        {
            var _queryString = "SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title, GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address, GNR.Grouping.EntityType AS GroupingEntityType, GNR.Grouping.Code AS GroupingCode, GNR.Grouping.Title AS GroupingTitle FROM GNR.Party LEFT OUTER JOIN GNR.Grouping ON GNR.Party.CustomerGroupingRef = GNR.Grouping.GroupingID LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.PartyPhone.Phone = @id";
            var _ListQuery = await DapperEntities.ReturnListQuery<Party>(_queryString, this.__connectionstring, new { id = id?.ToString() });
            var _result = _ListQuery.ToList();
            // GetInt32 excludes its upper bound, so the code ranges from 1000 to 9998. It is drawn
            // once per call, so every returned row carries the same code.
            int _otpSms = RandomNumberGenerator.GetInt32(1000, 9999);
            var _queryStringForGrouping = "SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title, GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address, GNR.Grouping.EntityType AS GroupingEntityType, GNR.Grouping.Code AS GroupingCode, GNR.Grouping.Title AS GroupingTitle FROM GNR.Party LEFT OUTER JOIN GNR.Grouping ON GNR.Party.CustomerGroupingRef = GNR.Grouping.GroupingID LEFT OUTER JOIN GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId Where GNR.Party.CustomerGroupingRef = @website";
            // Only the first row's CustomerGroupingRef is used, passed under the parameter name
            // website. When no party matched, or that party has no grouping, the parameter is null
            // and the query returns no rows.
            var _ListQueryForGrouping = await DapperEntities.ReturnListQuery<Party>(_queryStringForGrouping, this.__connectionstring, new { website = _result.FirstOrDefault()?.CustomerGroupingRef });
            var _resultMapForGroupingFk = _ListQueryForGrouping.ToList();
            List<Party> _partyList = new List<Party>();
            if (_result.Count > 0)
            {
                foreach (var _item in _result)
                {
                    // Copies a subset of the joined columns into a new Party. Fields not listed
                    // here, such as credit, version and audit columns, stay at their defaults in
                    // the result.
                    var _party = new Party()
                    {
                        IdentificationCode = _item.IdentificationCode,
                        Website = _item.Website,
                        SmsCode = _otpSms.ToString(),
                        Phone = _item.Phone,
                        Address = _item.Address,
                        Name = _item.Name,
                        LastName = _item.LastName,
                        Code = _item.Code,
                        DLRef = _item.DLRef,
                        Party1 = _resultMapForGroupingFk,
                        CustomerGroupingRef = _item.CustomerGroupingRef,
                        Type = _item.Type,
                        IsBroker = _item.IsBroker,
                        IsCustomer = _item.IsCustomer,
                        IsEmployee = _item.IsEmployee,
                        IsInBlacklist = _item.IsInBlacklist,
                        IsVendor = _item.IsVendor,
                        PartyId = _item.PartyId,
                        IsMain = _item.IsMain,
                        PartyPhoneId = _item.PartyPhoneId,
                        Email = _item.Email
                    };
                    _partyList.Add(_party);
                }
            }
            // An empty phone match skips the loop, so the method returns an empty list rather than
            // null.
            return _partyList.Any() ? _partyList : new List<Party>();
        }
        /// <summary>
        /// Reads every phone row with no filter, newest id first, and maps them onto Party objects.
        /// Only the columns that share a name with Party's members get filled in.
        /// </summary>
        public async Task<List<Party>> GetPartyPhone()
        {
            var _queryString = "SELECT PartyPhoneId, PartyRef, Type, Phone, Version, IsMain FROM GNR.PartyPhone Order by PartyPhoneId desc";
            var _ListQuery = await DapperEntities.ReturnListQuery<Party>(_queryString, this.__connectionstring, null);
            var _result = _ListQuery.ToList();
            return _result.Any() ? _result : new List<Party>();
        }
        #endregion Get
    }
}
