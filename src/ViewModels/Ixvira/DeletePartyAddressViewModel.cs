namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request carrying the token and the id of the party address to delete.
    /// </summary>
    public class DeletePartyAddressViewModel : ViewModelsToken
    {
        public int? PartyAddressId { get; set; }
    }
}
