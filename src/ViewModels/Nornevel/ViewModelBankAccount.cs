namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A row of RPA.BankAccount, as SELECT * returns it.
    /// </summary>
    public class ViewModelBankAccount
    {
        public int BankAccountId { get; set; }
        public int BankBranchRef { get; set; }
        public string AccountNo { get; set; }
        public int AccountTypeRef { get; set; }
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
        public decimal? BillFirstAmount { get; set; }
        public string ClearFormatName { get; set; }
        public string Owner { get; set; }
        public string Owner_En { get; set; }
        public decimal? BlockedAmount { get; set; }
        public bool ShowBankFeeSeparately { get; set; }
    }
}
