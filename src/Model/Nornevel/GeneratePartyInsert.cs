/*
 * Input shapes for creating a party and its phones and addresses. GeneratePartyInsert mirrors the
 * DataModelParty columns, and VMPartyPhoneInsert and VMPartyAddressInsert mirror the phone and
 * address rows. The child classes point back to a party only through PartyRef. Text fields marked
 * with ? may be left null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// Unlike DataModelParty, IsPurchasingAgent, LastModifier and LastModificationDate are nullable
    /// here. Email and CustomerRemaining appear only in this class.
    /// </summary>
    public class GeneratePartyInsert
    {
        public int PartyId { get; set; }

        public int Type { get; set; }

        public int SubType { get; set; }

        /// <summary>
        /// Name is the only text field without ?, so nullable-aware callers get a warning if they
        /// leave it null. Type, SubType and DLRef default to 0.
        /// </summary>
        public string Name { get; set; }

        public string? LastName { get; set; }

        public string? Name_En { get; set; }

        public string? LastName_En { get; set; }

        public string? EconomicCode { get; set; }

        public string? IdentificationCode { get; set; }

        public string? RegistrationCode { get; set; }

        public string? Email { get; set; }

        public int DLRef { get; set; }

        public bool IsInBlacklist { get; set; }

        public bool IsVendor { get; set; }

        public bool IsBroker { get; set; }

        /// <summary>
        /// Nullable, matching DataModelParty, so a non-broker can leave it unset.
        /// </summary>
        public int? BrokerOpeningBalanceType { get; set; }

        public bool IsEmployee { get; set; }

        public bool? IsPurchasingAgent { get; set; }

        public bool IsCustomer { get; set; }

        public int CustomerCategoryForTax { get; set; }

        public bool HasCredit { get; set; }

        public int CreditCheckingType { get; set; }

        public int Version { get; set; }

        public int CustomerRemaining { get; set; }

        public decimal? CommissionRate { get; set; }

        public decimal? DiscountRate { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        /// <summary>
        /// Nullable here, so a freshly created party can omit the modifier and modification date,
        /// which DataModelParty requires.
        /// </summary>
        public int? LastModifier { get; set; }

        public DateTime? LastModificationDate { get; set; }

    }

    /// <summary>
    /// Same fields as DataModelPartyPhone, including the int IsMain.
    /// </summary>
    public class VMPartyPhoneInsert
    {
        public int PartyPhoneId { get; set; }
        public int PartyRef { get; set; }
        public int IsMain { get; set; }
        public int Type { get; set; }
        public string Phone { get; set; }
        public int Version { get; set; }
    }

    /// <summary>
    /// Adds Latitude, Longitude and Guid to the address columns of DataModelPartyAddress. The
    /// coordinates are nullable decimals.
    /// </summary>
    public class VMPartyAddressInsert
    {
        public int PartyAddressId { get; set; }
        public int PartyRef { get; set; }
        public int IsMain { get; set; }
        public int Type { get; set; }
        public string Address { get; set; }
        public int? LocationRef { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// Adress_En is the only text field marked nullable. Address, ZipCode, Title and Guid are
        /// declared non-nullable.
        /// </summary>
        public string? Adress_En { get; set; }
        public int Version { get; set; }
        public decimal? Latitude { get; set; }
        public decimal? Longitude { get; set; }
        public string Title { get; set; }
        public string Guid { get; set; }
    }
}
