namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items of one coding group, with their stock and prices, and the
    /// caller's token.
    /// </summary>
    public class GetItemQuantityPriceByGroupingCode : ViewModelsToken
    {
        public string GroupingCode { get; set; }
    }
}
