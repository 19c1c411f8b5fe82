/*
 * Read-side party shapes. VMParty flattens a party, with Type and DLRef as strings rather than the
 * ints in DataModelParty. VMPartyResult extends it with optional phone and address lists. Those
 * lists are nullable, so consumers must handle null as well as an empty list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// Unlike the stored party, this class carries Code and Email but none of the credit, tax
    /// category or audit fields.
    /// </summary>
    public class VMParty
    {
        public int PartyId { get; set; }
        public string Type { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string EconomicCode { get; set; }
        public string IdentificationCode { get; set; }
        public string Email { get; set; }
        public string DLRef { get; set; }
        public bool IsInBlacklist { get; set; }
        public bool IsVendor { get; set; }
        public bool IsBroker { get; set; }
        public bool IsEmployee { get; set; }
        public bool IsCustomer { get; set; }
        public string RegistrationCode { get; set; }
    }
    public class VMPartyPhone
    {
        public string? Phone { get; set; }
        /// <summary>
        /// A bool, whereas the stored phone rows use the int IsMain.
        /// </summary>
        public bool IsMainPhone { get; set; }
        public int PartyPhoneId { get; set; }
    }
    public class VMPartyAddress
    {
        public int PartyAddressId { get; set; }
        public string? ZipCode { get; set; }
        /// <summary>
        /// Non-nullable here, although DataModelPartyAddress.LocationRef is int?, so an address
        /// without a location shows as 0. LocationTitle supplies a readable name alongside the id.
        /// </summary>
        public int LocationRef { get; set; }
        public string? LocationTitle { get; set; }
        public string Address { get; set; }
        public bool IsMainAddress { get; set; }
    }
    /// <summary>
    /// Inherits every VMParty field and adds the child lists, so one object can carry a party with
    /// all its phones and addresses.
    /// </summary>
    public class VMPartyResult: VMParty
    {
        public List<VMPartyPhone>? PartyPhone { get; set; }
        public List<VMPartyAddress>? PartyAddress { get; set; }
    }
}
