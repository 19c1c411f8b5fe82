namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A GNR.Party row as far as its readers need it: the name.
    /// </summary>
    public class ViewModelsParty
    {
        public string Name { get; set; }
        public string LastName { get; set; }
    }
}
