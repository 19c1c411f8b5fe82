/*
 * Reads parties from SQL Server through Dapper, together with their phones, addresses and the
 * ACC.DL row that DLRef points to, and returns them as lists. Results come in two shapes. Flat
 * joined queries return one mapped object per joined row. Nested builders first fetch the matching
 * parties, then query each party's phones and addresses on the same connection object and attach
 * them to a VMPartyResult. Lookups key on PartyId, DL code, IdentificationCode or a name-or-code
 * search text, and every query uses __connectionstring from elsewhere in the partial class.
 */
using System.Data.SqlClient;
using System.Diagnostics;
using Dapper;
using Microsoft.Extensions.Configuration;
using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.GNR;

public partial class RepositoryParty
{

    /// <summary>
    /// Returns one Party per phone of the party whose PartyId equals id. Because PartyPhone is
    /// left-joined, a party with no phones still gives one row with null phone columns. The inner
    /// join to ACC.DL drops a party whose DLRef has no DL row. Phone Type and Version are aliased
    /// Expr1 and Expr2 so they do not map onto Party's own Type and Version. Example: a party with
    /// three phones yields three Party objects with identical party fields.
    /// </summary>
    public async Task<List<Party>> GetPartyPartyPhoneByPartyRef(object id)
    {
        // id is sent as its string form, or as null when id is null; a null parameter never
        // satisfies the equality, so that case returns an empty list.
        var _model = await DapperEntities.ReturnListQuery<Party>(
            @"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.SubType, GNR.Party.Name, GNR.Party.LastName, 
                GNR.Party.Name_En, GNR.Party.LastName_En, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, 
                GNR.Party.RegistrationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, 
                GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.VendorGroupingRef, 
                GNR.Party.IsBroker, GNR.Party.BrokerGroupingRef, GNR.Party.CommissionRate, 
                GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, 
                GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, GNR.Party.DiscountRate, 
                GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.CustomerCategoryForTax, 
                GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, 
                GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, 
                GNR.Party.LastModificationDate, GNR.Party.Guid, GNR.Party.CustomerRemaining, 
                GNR.PartyPhone.PartyPhoneId, GNR.PartyPhone.PartyRef, GNR.PartyPhone.IsMain, GNR.PartyPhone.Type AS Expr1, 
                GNR.PartyPhone.Phone, GNR.PartyPhone.Version AS Expr2,ACC.DL.Code
                FROM GNR.Party 
                INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId 
                LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef " + " Where GNR.Party.PartyId = @Id",
            __connectionstring, new DynamicParameters(new { Id = id?.ToString() }));

        var L = _model.ToList();
        // Hands back the materialized rows, or a fresh empty list when there are none, so callers
        // always receive a non-null list.
        return L.Any() ? L : new List<Party>();
    }

    /// <summary>
    /// Lists parties with their main phone. The WHERE on PartyPhone.IsMain = 1 also rejects rows
    /// where the left join found no phone (IsMain is null), so parties without a main phone are
    /// absent. A party with two phones both flagged main appears twice.
    /// </summary>
    public async Task<List<ViewModelMainParty>> GetPartyPartyPhone()
    {
        var oX = new SqlConnection(__connectionstring);
        var _model = await oX.QueryAsync<ViewModelMainParty>(
            @"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.SubType, GNR.Party.Name, GNR.Party.LastName, 
GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.PartyPhone.Phone, GNR.Party.DLRef, 
GNR.Party.RegistrationCode, GNR.Party.Website, GNR.PartyPhone.IsMain 
FROM GNR.Party 
LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef 

WHERE (GNR.PartyPhone.IsMain = 1)");

        var L = _model.ToList();
        // Same non-null empty-list rule as the other list readers.
        return L.Any() ? L : new List<ViewModelMainParty>();
    }

    /// <summary>
    /// Finds parties by detail-ledger code (ACC.DL.Code) and builds one nested result per match,
    /// holding the party fields plus separate lists of all its phones and addresses. Of the three
    /// VMPartyResult builders, only this one copies RegistrationCode into the result.
    /// </summary>
    public async Task<List<VMPartyResult>> GetPartyPartyPhonePartyAddressByCode(object id)
    {
        var _StackTrace = new StackTrace(true);
        var _stackFrame = _StackTrace.GetFrame(0);
        var lineNumber = _stackFrame.GetFileLineNumber();
        var MethodName = _stackFrame.GetMethod().Name;
        Type objType = _stackFrame.GetMethod().ReflectedType;
        try
        {
            // Only string ids are checked for the empty and "NULL"/"null" sentinels; any other
            // non-null object is compared by its ToString(). This throw is caught by the catch
            // below and wrapped again, so the caller sees "Application Error : Application Error :
            // Please Enter PartyCode".
            if (id == null || id is string code && (code == "" || code == "NULL" || code == "null"))
            {
                throw new Exception("Application Error : Please Enter PartyCode");
            }
            List<VMPartyResult> customers = new List<VMPartyResult>();

            SqlConnection cnn = new SqlConnection(__connectionstring);
            // ACC.DL is left-joined, but the WHERE on DL.Code keeps only parties that have a
            // matching DL row. Several parties sharing one DL code each produce their own entry.
            var part = cnn.Query<VMParty>(@"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, 
GNR.Party.IdentificationCode, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.IsBroker, GNR.Party.RegistrationCode, ACC.DL.Code, ACC.DL.Title,  
GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.Email    FROM GNR.Party   
LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId  
WHERE (ACC.DL.Code = @Code)", new { Code = id?.ToString() }).ToList();

            // With no matching party the loop is skipped and an empty list is returned, not an
            // exception.
            if (part.Count > 0)
            {
                foreach (VMParty item in part)
                {
                    VMPartyResult MyParty = new VMPartyResult()
                    {
                        PartyId = item.PartyId,
                        DLRef = item.DLRef,
                        EconomicCode = item.EconomicCode,
                        Email = item.Email,
                        IdentificationCode = item.IdentificationCode,
                        RegistrationCode = item.RegistrationCode,
                        IsBroker = item.IsBroker,
                        IsCustomer = item.IsCustomer,
                        IsEmployee = item.IsEmployee,
                        IsInBlacklist = item.IsInBlacklist,
                        IsVendor = item.IsVendor,
                        LastName = item.LastName,
                        Name = item.Name,
                        Type = item.Type,
                        Code = item.Code
                    };

                    // Each party costs two more queries, one for phones and one for addresses, so
                    // n matched parties mean 1 + 2n round trips. PartyId is concatenated into the
                    // SQL text between quotes. IsMain is aliased IsMainPhone to match the
                    // view-model property.
                    List<VMPartyPhone> phone =
                        cnn.Query<VMPartyPhone>(
                            "SELECT PartyPhoneId, PartyRef, IsMain AS IsMainPhone, Phone FROM GNR.PartyPhone Where PartyRef = '" +
                            item.PartyId + "'").ToList();
                    // Addresses are inner-joined to GNR.Location, so an address whose LocationRef
                    // has no Location row is left out. LocationTitle comes from Location.Title.
                    // The alias isMainAddress differs only in case from IsMainAddress, and Dapper
                    // matches column names to properties case-insensitively.
                    List<VMPartyAddress> address =
                        cnn.Query<VMPartyAddress>(
                            "SELECT GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.PartyRef, GNR.PartyAddress.IsMain AS isMainAddress, GNR.PartyAddress.Address, GNR.PartyAddress.ZipCode, GNR.PartyAddress.Type, GNR.PartyAddress.LocationRef, GNR.Location.Title AS LocationTitle FROM GNR.PartyAddress INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId Where PartyRef = '" +
                            item.PartyId + "'").ToList();

                    MyParty.PartyPhone = phone;
                    MyParty.PartyAddress = address;
                    customers.Add(MyParty);
                }
            }


            return customers;
        }
        catch (Exception ex)
        {
            // The inner exception's message is preferred over the outer one. The new exception
            // does not carry the original as its InnerException, so the original type and stack
            // trace do not reach the caller.
            if (ex.InnerException != null)
            {
                throw new Exception("Application Error : " + ex.InnerException.Message);
            }

            throw new Exception("Application Error : " + ex.Message);
        }
    }

    /// <summary>
    /// Flat lookup by IdentificationCode with both addresses and phones left-joined. This gives
    /// max(1, addresses) × max(1, phones) rows per party. Example: 2 addresses and 3 phones yield 6
    /// Party objects repeating the same party fields. ACC.DL is left-joined, so a party without a
    /// DL row still appears with null Code and Title.
    /// </summary>
    public async Task<List<Party>> GetPartyPartyPhonePartyAddressByIdentification(object id)
    {
        var _model = await DapperEntities.ReturnListQuery<Party>(
            @"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, 
                  GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, 
                  GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, 
                  GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, 
                  GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title , GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address FROM GNR.Party LEFT OUTER JOIN
                  GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId
 Where GNR.Party.IdentificationCode = @Id",
            __connectionstring, new DynamicParameters(new { Id = id?.ToString() }));

        var L = _model.ToList();
        return L.Any() ? L : new List<Party>();
    }

    /// <summary>
    /// Same flat join as the identification lookup but with no filter. It returns every party,
    /// multiplied by its address and phone counts in the same way.
    /// </summary>
    public async Task<List<Party>> GetPartyPartyPhonePartyAddress()
    {
        var _model = await DapperEntities.ReturnListQuery<Party>(
            @"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, GNR.Party.IdentificationCode, GNR.Party.Website, GNR.Party.Email, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, 
                  GNR.Party.VendorGroupingRef, GNR.Party.IsBroker, GNR.Party.CommissionRate, GNR.Party.BrokerOpeningBalance, GNR.Party.BrokerOpeningBalanceType, GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.SalespersonPartyRef, 
                  GNR.Party.DiscountRate, GNR.Party.MaximumCredit, GNR.Party.CustomerGroupingRef, GNR.Party.Version, GNR.Party.Creator, GNR.Party.CreationDate, GNR.Party.LastModifier, GNR.Party.LastModificationDate, GNR.Party.SubType, 
                  GNR.Party.CustomerCategoryForTax, GNR.Party.RegistrationCode, GNR.Party.HasCredit, GNR.Party.CreditCheckingType, GNR.Party.CustomerRemaining, GNR.Party.BirthDate, GNR.Party.MarriageDate, GNR.Party.BrokerGroupingRef, GNR.Party.Guid, 
                  GNR.PartyPhone.Phone, GNR.PartyPhone.IsMain, ACC.DL.Code, ACC.DL.Title, GNR.PartyPhone.PartyPhoneId, GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.Address FROM GNR.Party LEFT OUTER JOIN
                  GNR.PartyAddress ON GNR.Party.PartyId = GNR.PartyAddress.PartyRef LEFT OUTER JOIN GNR.PartyPhone ON GNR.Party.PartyId = GNR.PartyPhone.PartyRef LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId ",
            __connectionstring);

        var L = _model.ToList();
        return L.Any() ? L : new List<Party>();
    }

    /// <summary>
    /// Builds nested results for every party, with no filter. RegistrationCode is selected by the
    /// query, but this initializer does not set it, so it keeps its default in each VMPartyResult.
    /// </summary>
    public async Task<List<VMPartyResult>> GetPartyPartyPhonePartyAddressdidar()
    {
        var _StackTrace = new StackTrace(true);
        var _stackFrame = _StackTrace.GetFrame(0);
        var lineNumber = _stackFrame.GetFileLineNumber();
        var MethodName = _stackFrame.GetMethod().Name;
        Type objType = _stackFrame.GetMethod().ReflectedType;
        try
        {
            List<VMPartyResult> customers = new List<VMPartyResult>();

            SqlConnection cnn = new SqlConnection(__connectionstring);
            // With only a left join and no WHERE, parties without a DL row are included with null
            // Code and Title.
            var part = cnn.Query<VMParty>(@"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, 
GNR.Party.IdentificationCode, GNR.Party.DLRef, GNR.Party.IsInBlacklist, GNR.Party.IsVendor, GNR.Party.IsBroker, GNR.Party.RegistrationCode, ACC.DL.Code, ACC.DL.Title,  
GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.Email    FROM GNR.Party   
LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId"
            ).ToList();

            if (part.Count > 0)
            {
                foreach (VMParty item in part)
                {
                    VMPartyResult MyParty = new VMPartyResult()
                    {
                        PartyId = item.PartyId,
                        DLRef = item.DLRef,
                        EconomicCode = item.EconomicCode,
                        Email = item.Email,
                        IdentificationCode = item.IdentificationCode,
                        IsBroker = item.IsBroker,
                        IsCustomer = item.IsCustomer,
                        IsEmployee = item.IsEmployee,
                        IsInBlacklist = item.IsInBlacklist,
                        IsVendor = item.IsVendor,
                        LastName = item.LastName,
                        Name = item.Name,
                        Type = item.Type,
                        Code = item.Code
                    };
                    List<VMPartyPhone> phone =
                        cnn.Query<VMPartyPhone>(
                            "SELECT PartyPhoneId, PartyRef, IsMain AS IsMainPhone, Phone FROM GNR.PartyPhone Where PartyRef = '" +
                            item.PartyId + "'").ToList();
                    List<VMPartyAddress> address =
                        cnn.Query<VMPartyAddress>(
                            "SELECT GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.PartyRef, GNR.PartyAddress.IsMain AS IsMainAddress, GNR.PartyAddress.Address, GNR.PartyAddress.ZipCode, GNR.PartyAddress.Type, GNR.PartyAddress.LocationRef, GNR.Location.Title AS LocationTitle FROM GNR.PartyAddress INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId Where PartyRef = '" +
                            item.PartyId + "'").ToList();

                    MyParty.PartyPhone = phone;
                    MyParty.PartyAddress = address;
                    customers.Add(MyParty);
                }
            }


            return customers;
        }
        catch (Exception ex)
        {
            if (ex.InnerException != null)
            {
                throw new Exception("Application Error : " + ex.InnerException.Message);
            }

            throw new Exception("Application Error : " + ex.Message);
        }
    }

    /// <summary>
    /// Nested results for parties whose "Name LastName" text or DL code contains the search text.
    /// Example: Name "Red" and LastName "Oak" form "Red Oak", so the search "d O" matches across
    /// the joining space.
    /// </summary>
    public async Task<List<VMPartyResult>> GetPartyPartyPhonePartyAddressdidarSearch(string search)
    {
        var _StackTrace = new StackTrace(true);
        var _stackFrame = _StackTrace.GetFrame(0);
        var lineNumber = _stackFrame.GetFileLineNumber();
        var MethodName = _stackFrame.GetMethod().Name;
        Type objType = _stackFrame.GetMethod().ReflectedType;
        try
        {
            List<VMPartyResult> customers = new List<VMPartyResult>();

            SqlConnection cnn = new SqlConnection(__connectionstring);
            // A null search becomes "", giving LIKE '%%', which matches any row whose compared
            // text is not null. Under SQL Server's default null concatenation, a null Name or
            // LastName makes the full-name test unknown, so such a party can match only through
            // its DL code. Any % or _ in the search text acts as a LIKE wildcard.
            var part = cnn.Query<VMParty>(@"SELECT GNR.Party.PartyId, GNR.Party.Type, GNR.Party.Name, GNR.Party.LastName, GNR.Party.EconomicCode, 
GNR.Party.IdentificationCode, GNR.Party.DLRef, GNR.Party.IsInBlacklist, 
GNR.Party.IsVendor, GNR.Party.IsBroker, GNR.Party.RegistrationCode, ACC.DL.Code, ACC.DL.Title, 
GNR.Party.IsEmployee, GNR.Party.IsCustomer, GNR.Party.Email 
FROM GNR.Party 
LEFT OUTER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId 

WHERE (GNR.Party.Name + ' ' + GNR.Party.LastName LIKE '%' + @Search + '%') OR (ACC.DL.Code LIKE '%' + @Search + '%')", new { Search = search ?? "" }).ToList();

            if (part.Count > 0)
            {
                foreach (VMParty item in part)
                {
                    VMPartyResult MyParty = new VMPartyResult()
                    {
                        PartyId = item.PartyId,
                        DLRef = item.DLRef,
                        EconomicCode = item.EconomicCode,
                        Email = item.Email,
                        IdentificationCode = item.IdentificationCode,
                        IsBroker = item.IsBroker,
                        IsCustomer = item.IsCustomer,
                        IsEmployee = item.IsEmployee,
                        IsInBlacklist = item.IsInBlacklist,
                        IsVendor = item.IsVendor,
                        LastName = item.LastName,
                        Name = item.Name,
                        Type = item.Type,
                        Code = item.Code
                    };
                    // As in the code lookup, each matched party adds one phone query and one
                    // address query.
                    List<VMPartyPhone> phone =
                        cnn.Query<VMPartyPhone>(
                            "SELECT PartyPhoneId, PartyRef, IsMain AS IsMainPhone, Phone FROM GNR.PartyPhone Where PartyRef = '" +
                            item.PartyId + "'").ToList();
                    List<VMPartyAddress> address =
                        cnn.Query<VMPartyAddress>(
                            "SELECT GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.PartyRef, GNR.PartyAddress.IsMain AS IsMainAddress, GNR.PartyAddress.Address, GNR.PartyAddress.ZipCode, GNR.PartyAddress.Type, GNR.PartyAddress.LocationRef, GNR.Location.Title AS LocationTitle FROM GNR.PartyAddress INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId Where PartyRef = '" +
                            item.PartyId + "'").ToList();

                    MyParty.PartyPhone = phone;
                    MyParty.PartyAddress = address;
                    // Parties are added in the order the first query returned them; that query has
                    // no ORDER BY, so the order is not fixed.
                    customers.Add(MyParty);
                }
            }


            return customers;
        }
        catch (Exception ex)
        {
            if (ex.InnerException != null)
            {
                throw new Exception("Application Error : " + ex.InnerException.Message);
            }

            throw new Exception("Application Error : " + ex.Message);
        }
    }


    /// <summary>
    /// Returns one party's addresses, newest first by descending PartyAddressId, each with its
    /// Location title and code. partyRef is concatenated into the text between quotes; a null
    /// partyRef contributes an empty string there. The inner join to GNR.Location drops addresses
    /// without a matching location.
    /// </summary>
    public async Task<List<PartyAddress>> GetPartyAddressByPartyRef(int? partyRef)
    {
        var _model = await DapperEntities.ReturnListQuery<PartyAddress>(
            @"SELECT GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.PartyRef, GNR.PartyAddress.IsMain, GNR.PartyAddress.Type, 
                GNR.PartyAddress.Address, GNR.PartyAddress.LocationRef, GNR.PartyAddress.ZipCode, 
                GNR.PartyAddress.Adress_En, GNR.PartyAddress.Version, GNR.Location.Title, GNR.Location.Code 
                FROM GNR.PartyAddress 
                INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId 
				Where GNR.PartyAddress.PartyRef = '" + partyRef + "' order by GNR.PartyAddress.PartyAddressId desc",
            __connectionstring);

        var L = _model.ToList();
        // The empty-list fallback keeps the result non-null.
        return L.Any() ? L : new List<PartyAddress>();
    }

    /// <summary>
    /// Resolves a DL code to its party through ACC.DL and GNR.Party, then returns that party's
    /// addresses, newest first.
    /// </summary>
    public async Task<List<VMPartyAddress>> GetPartyAddressByPartyCode(string partyCode)
    {
        // This check sits outside any try block, so the caller receives the message with a single
        // "Application Error : " prefix, unlike the code lookup above.
        if (partyCode == null || partyCode == "" || partyCode == "null" || partyCode == "NULL")
        {
            throw new Exception("Application Error : Please Enter PartyCode");
        }

        // TOP (100) PERCENT still returns every row, and the outer ORDER BY sorts by descending
        // PartyAddressId. The code is passed as a parameter, and the Location inner join drops
        // addresses without a location.
        var _model = await DapperEntities.ReturnListQuery<VMPartyAddress>(
            @"SELECT TOP (100) PERCENT  GNR.PartyAddress.LocationRef,GNR.PartyAddress.ZipCode,GNR.PartyAddress.PartyAddressId, GNR.PartyAddress.IsMain AS IsMainAddress, GNR.PartyAddress.Type, 
                GNR.PartyAddress.Address, GNR.Location.Title AS LocationTitle 
                FROM GNR.PartyAddress 
                INNER JOIN GNR.Location ON GNR.PartyAddress.LocationRef = GNR.Location.LocationId 
                INNER JOIN GNR.Party ON GNR.PartyAddress.PartyRef = GNR.Party.PartyId AND GNR.PartyAddress.PartyRef = GNR.Party.PartyId 
                INNER JOIN ACC.DL ON GNR.Party.DLRef = ACC.DL.DLId 
                WHERE (ACC.DL.Code = @PartyCode) ORDER BY GNR.PartyAddress.PartyAddressId DESC",
            __connectionstring, new DynamicParameters(new { PartyCode = partyCode }));

        var L = _model.ToList();

        // Returns the rows, or a new empty list when the code matched no addresses.
        return L.Any() ? L : new List<VMPartyAddress>();
    }
}
