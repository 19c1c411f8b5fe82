namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for one item, or its sale prices, by the item's id.
    /// </summary>
    public class GetItemByItemRef : ViewModelsToken
    {
        public int? ItemRef { get; set; }
    }
}
