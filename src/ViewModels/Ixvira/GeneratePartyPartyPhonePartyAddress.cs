namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// The address part of a new party, which the party address service inserts for it.
    /// </summary>
    public class GeneratePartyPartyPhonePartyAddress : ViewModelsToken
    {
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public int? LocationRef { get; set; }
        public int Type { get; set; }
    }
}
