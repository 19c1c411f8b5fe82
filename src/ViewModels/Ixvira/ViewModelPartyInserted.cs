/*
 * Holds the fields of a party record as a plain data shape with public getters and setters:
 * identity, role flags, tax categories, credit settings, messaging switches and audit stamps. It
 * has no behaviour of its own.
 */
namespace LorviVan.ViewModels.Ixvira
{
    public class ViewModelPartyInserted
    {
       
            public int PartyId { get; set; }
            public int Type { get; set; }
            public int CustomerCategoryForTax { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public bool IsActive { get; set; }
            public bool IsVendor { get; set; }
            public bool IsCustomer { get; set; }
            public bool IsSeller { get; set; }
            public int Sex { get; set; }
            public bool HasCredit { get; set; }
            public int CreditCheckingType { get; set; }
            public bool AcceptCustomerCheque { get; set; }
            public int CustomerCategoryForTax96 { get; set; }
            public int VendorCategoryForTax96 { get; set; }
            public int Version { get; set; }
            public int Creator { get; set; }
            /// <summary>
            /// DateTime is a value type, so an unset creation or modification date holds
            /// DateTime.MinValue rather than null.
            /// </summary>
            public DateTime CreationDate { get; set; }
            public int LastModifier { get; set; }
            public DateTime LastModificationDate { get; set; }
            public bool AutoSendMarriageAnniversaryMessage { get; set; }
            public bool AutoSendBirthdayMessage { get; set; }
            public bool AutoSendMessage { get; set; }
            /// <summary>
            /// Only these four strings are declared nullable. Code and Name are non-nullable
            /// strings, though nothing here assigns them.
            /// </summary>
            public string? LastName { get; set; }
            public string? IdentificationCode { get; set; }
            public string? EconomicCode { get; set; }
            public string? RegistrationCode { get; set; }

        
    }
}
