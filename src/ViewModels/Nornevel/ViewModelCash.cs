namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A row of RPA.Cash, as SELECT * returns it.
    /// </summary>
    public class ViewModelCash
    {
        public int CashId { get; set; }
        public string Title { get; set; }
        public string Title_En { get; set; }
        public int DlRef { get; set; }
        public int CurrencyRef { get; set; }
        public decimal Rate { get; set; }
        public decimal FirstAmount { get; set; }
        public DateTime FirstDate { get; set; }
        public int Version { get; set; }
        public int? Creator { get; set; }
        public DateTime? CreationDate { get; set; }
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public decimal Balance { get; set; }
    }
}
