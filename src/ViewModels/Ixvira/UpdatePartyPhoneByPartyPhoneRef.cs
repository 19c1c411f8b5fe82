/*
 * Carries a nullable party phone id and a phone string, and neither is marked Required.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class UpdatePartyPhoneByPartyPhoneRef : ViewModelsToken
{
    
        public int? PartyPhoneId { get; set; }
        public string Phone { get; set; }
    
}
