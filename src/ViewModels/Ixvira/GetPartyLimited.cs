namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the paged party read: Limited, Skip and DateToString of the item token.
    /// </summary>
    public class GetPartyLimited : ViewModelItemToken
    {
    }
}
