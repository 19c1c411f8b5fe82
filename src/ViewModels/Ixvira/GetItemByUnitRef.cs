namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Request for the items measured in the given unit.
    /// </summary>
    public class GetItemByUnitRef : ViewModelsToken
    {
        public int? UnitRef { get; set; }
    }
}
