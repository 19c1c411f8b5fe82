/*
 * Maps a bank account row in RPA.BankAccount: account number, account type, currency, rate,
 * opening amount and date, a stored balance, blocked amount and owner names. It has single
 * navigations to its DL, currency, account type and branch, and collections for the guarantees,
 * balances, bills, cheque books, cheques, drafts, POS entries, banking items and reconciliations
 * tied to it. Because these navigations are virtual, Entity Framework can load them lazily when
 * lazy loading is enabled.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("RPA.BankAccount")]
public class BankAccount
{
    /// <summary>
    /// All thirteen collections start empty, so code that builds a new account can attach cheque
    /// books, balances and other related rows straight away.
    /// </summary>
    public BankAccount()
    {
        this.Guarantee = new HashSet<Guarantee>();
        this.BankAccountBalance = new HashSet<BankAccountBalance>();
        this.BankBill = new HashSet<BankBill>();
        this.ChequeBook = new HashSet<ChequeBook>();
        this.PaymentCheque = new HashSet<PaymentCheque>();
        this.PaymentChequeBanking = new HashSet<PaymentChequeBanking>();
        this.PaymentChequeBankingItem = new HashSet<PaymentChequeBankingItem>();
        this.PaymentDraft = new HashSet<PaymentDraft>();
        this.Pos = new HashSet<Pos>();
        this.ReceiptChequeBanking = new HashSet<ReceiptChequeBanking>();
        this.ReceiptChequeBankingItem = new HashSet<ReceiptChequeBankingItem>();
        this.ReceiptDraft = new HashSet<ReceiptDraft>();
        this.Reconciliation = new HashSet<Reconciliation>();
    }

    /// <summary>
    /// The key is not generated by the database, so a unique BankAccountId must be set before
    /// insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BankAccountId { get; set; }

    /// <summary>
    /// BankBranchRef, AccountTypeRef, DlRef and CurrencyRef are non-nullable ints, so any of them
    /// that is not set is stored as 0 rather than left empty.
    /// </summary>
    public int BankBranchRef { get; set; }

    [Required]
    [StringLength(250)]
    public string AccountNo { get; set; }

    public int AccountTypeRef { get; set; }

    public int DlRef { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Rate { get; set; }

    public decimal FirstAmount { get; set; }

    /// <summary>
    /// FirstDate is non-nullable; if it is never assigned it holds DateTime.MinValue.
    /// </summary>
    public DateTime FirstDate { get; set; }

    public int Version { get; set; }

    public int? Creator { get; set; }

    public DateTime? CreationDate { get; set; }

    public int? LastModifier { get; set; }

    public DateTime? LastModificationDate { get; set; }

    /// <summary>
    /// Balance is a plain stored decimal. Nothing in this class updates it from bills or yearly
    /// balances, so code that posts transactions has to keep it current.
    /// </summary>
    public decimal Balance { get; set; }

    /// <summary>
    /// BillFirstAmount and BlockedAmount are nullable, unlike FirstAmount, so readers must treat
    /// null apart from zero.
    /// </summary>
    public decimal? BillFirstAmount { get; set; }

    [StringLength(250)]
    public string ClearFormatName { get; set; }

    /// <summary>
    /// Owner and Owner_En are optional and allow up to 4000 characters, unlike the required
    /// 250-character AccountNo.
    /// </summary>
    [StringLength(4000)]
    public string Owner { get; set; }

    [StringLength(4000)]
    public string Owner_En { get; set; }

    public decimal? BlockedAmount { get; set; }

    public bool ShowBankFeeSeparately { get; set; }

    public virtual DL DL { get; set; }
    public virtual ICollection<Guarantee> Guarantee { get; set; }
    public virtual Currency Currency { get; set; }
    public virtual AccountType AccountType { get; set; }
    public virtual BankBranch BankBranch { get; set; }
    public virtual ICollection<BankAccountBalance> BankAccountBalance { get; set; }
    public virtual ICollection<BankBill> BankBill { get; set; }
    public virtual ICollection<ChequeBook> ChequeBook { get; set; }
    public virtual ICollection<PaymentCheque> PaymentCheque { get; set; }
    public virtual ICollection<PaymentChequeBanking> PaymentChequeBanking { get; set; }
    public virtual ICollection<PaymentChequeBankingItem> PaymentChequeBankingItem { get; set; }
    public virtual ICollection<PaymentDraft> PaymentDraft { get; set; }
    public virtual ICollection<Pos> Pos { get; set; }
    public virtual ICollection<ReceiptChequeBanking> ReceiptChequeBanking { get; set; }
    public virtual ICollection<ReceiptChequeBankingItem> ReceiptChequeBankingItem { get; set; }
    public virtual ICollection<ReceiptDraft> ReceiptDraft { get; set; }
    public virtual ICollection<Reconciliation> Reconciliation { get; set; }
}
