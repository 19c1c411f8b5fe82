namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items with the given code.
    /// </summary>
    public class GetItemByItemCode : ViewModelsToken
    {
        public string ItemCode { get; set; }
    }
}
