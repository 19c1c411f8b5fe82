namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A row of RPA.Bank, as SELECT * returns it.
    /// </summary>
    public class ViewModelBank
    {
        public int BankId { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public int Version { get; set; }
        public int? Creator { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public string TaxFileCode { get; set; }
    }
}
