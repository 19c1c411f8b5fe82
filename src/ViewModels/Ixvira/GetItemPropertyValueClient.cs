namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the item properties and the values each one offers; it carries only the token.
    /// </summary>
    public class GetItemPropertyValueClient : ViewModelsToken
    {
    }
}
