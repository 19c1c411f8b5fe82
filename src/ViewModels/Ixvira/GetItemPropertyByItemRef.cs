namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the property values stored for one item.
    /// </summary>
    public class GetItemPropertyByItemRef : ViewModelsToken
    {
        public int? ItemId { get; set; }
    }
}
