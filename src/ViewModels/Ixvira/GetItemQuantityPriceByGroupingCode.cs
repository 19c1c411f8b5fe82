namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items of one coding group, with their stock and prices. Its route checks no
    /// token, so it carries none.
    /// </summary>
    public class GetItemQuantityPriceByGroupingCode
    {
        public string GroupingCode { get; set; }
    }
}
