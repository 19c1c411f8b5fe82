namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// The names of a GNR.Party row.
    /// </summary>
    public class ViewModelsParty
    {
        public string Name { get; set; }
        public string LastName { get; set; }
    }
}
