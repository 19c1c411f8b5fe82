/*
 * Two token-derived models, one for a party phone and one for a party address, each keyed by its
 * own nullable Ref plus a CustomerRef. The IsMainPhone and IsMainAddress markers are nullable
 * ints, not bools.
 */
namespace LorviVan.ViewModels.Ixvira;

public class ViewModelMainPartyPhone : ViewModelsToken
{
    public int? PartyPhoneRef { get; set; }
    public int? CustomerRef { get; set; }
    public int? TypePhone { get; set; }
    public string? Phone { get; set; }
    public int? IsMainPhone { get; set; }
}


public class ViewModelMainPartyAddress : ViewModelsToken
{
    public int? PartyAddressRef { get; set; }
    public int? CustomerRef { get; set; }
    public int? LocationRef { get; set; }
    public int? TypeAddress { get; set; }
    public string? ZipCode { get; set; }
    public string? Address { get; set; }
    public string? LocationTitle { get; set; }
    public int? IsMainAddress { get; set; }
}
