namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A row of RPA.Pos (a card terminal), as SELECT * returns it.
    /// </summary>
    public class ViewModelPos
    {
        public int PosId { get; set; }
        public int BankAccountRef { get; set; }
        public string TerminalNo { get; set; }
        public int DlRef { get; set; }
        public decimal FirstAmount { get; set; }
        public decimal? Rate { get; set; }
        public int CurrencyRef { get; set; }
        public int Version { get; set; }
        public int? Creator { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public decimal Balance { get; set; }
    }
}
