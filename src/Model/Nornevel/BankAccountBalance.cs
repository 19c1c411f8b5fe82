/*
 * Stores one Balance figure for a fiscal year and a bank account, with navigations to both. Unlike
 * the parent entities, it carries no version or audit fields.
 */
namespace LorviVan.Model.Nornevel;

using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("RPA.BankAccountBalance")]
public class BankAccountBalance
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BankAccountBalanceId { get; set; }

    public decimal Balance { get; set; }

    public int FiscalYearRef { get; set; }

    public int BankAccountRef { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }
    public virtual BankAccount BankAccount { get; set; }
}
