namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items of one sale group, with their stock and prices, and the
    /// caller's token.
    /// </summary>
    public class GetItemQuantityPriceByGroupingRef : ViewModelsToken
    {
        public int? GroupingRef { get; set; }
    }
}
