namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items of one sale group, with their stock and prices. Its route checks no
    /// token, so it carries none.
    /// </summary>
    public class GetItemQuantityPriceByGroupingRef
    {
        public int? GroupingRef { get; set; }
    }
}
