/*
 * Carries a nullable party address id, location reference, zip code and address text, with none of
 * them marked Required.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class UpdatePartyAddressByPartyAddressRef : ViewModelsToken
{
    
        public int? PartyAddressId { get; set; }
        public int? LocationRef { get; set; }
        public string? ZipCode { get; set; }
        public string? Address { get; set; }
}
