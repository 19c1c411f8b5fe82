/*
 * Two flat models merge party, phone, address and location fields into one record derived from
 * ViewModelsToken. SelectPartyPartyPhonePartyAddress and SelectCleanPartyPartyPhonePartyAddress
 * declare the same members with the same types in the same order, so changing one without the
 * other makes them drift apart. Every member is nullable and none carries a validation attribute.
 */
namespace LorviVan.ViewModels.Ixvira
{

    public class SelectPartyPartyPhonePartyAddress : ViewModelsToken
    {
        /// <summary>
        /// PartyPhoneId sits above the PartyAddress heading, so none of the existing group comments
        /// covers it.
        /// </summary>
        public int? PartyPhoneId { get; set; }

        // PartyAddress
        public int? PartyAddressId { get; set; }

        // Party
        public int? PartyId { get; set; }
        public int? Type { get; set; }
        public string? Title { get; set; }
        public int? DLRef { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? LastName { get; set; }
        public string? IdentificationCode { get; set; }
        /// <summary>
        /// Phone holds the phone text as a string, separate from the integer PartyPhoneId reference
        /// at the top.
        /// </summary>
        public string? Phone { get; set; }
        public string? EconomicCode { get; set; }
        public string? RegistrationCode { get; set; }
        // Location
        public int? LocationRef { get; set; }
        public string? Address { get; set; }
        public string? ZipCode { get; set; }
    }

    public class SelectCleanPartyPartyPhonePartyAddress : ViewModelsToken
    {
        public int? PartyPhoneId { get; set; }

        // PartyAddress
        public int? PartyAddressId { get; set; }

        // Party
        public int? PartyId { get; set; }
        public int? Type { get; set; }
        public string? Title { get; set; }
        public int? DLRef { get; set; }
        public string? Code { get; set; }
        public string? Name { get; set; }
        public string? LastName { get; set; }
        public string? IdentificationCode { get; set; }
        public string? Phone { get; set; }
        public string? EconomicCode { get; set; }
        public string? RegistrationCode { get; set; }
        // Location
        public int? LocationRef { get; set; }
        public string? Address { get; set; }
        public string? ZipCode { get; set; }
    }
}
