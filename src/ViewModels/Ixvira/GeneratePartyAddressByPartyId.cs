namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A new address for the party found by PartyId; LocationRef is text, as in the by-code request.
    /// </summary>
    public class GeneratePartyAddressByPartyId
    {
        public int PartyId { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        public string LocationRef { get; set; }
        public int IsMain { get; set; }
    }
}
