using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A party row with the columns of its ledger (ACC.DL) row that the party lacks.
    /// </summary>
    public class PartyViewModels : Party
    {
        public int DLId { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public bool IsActive { get; set; }
    }
}
