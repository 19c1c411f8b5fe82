/*
 * Entity for the GNR.DebitCreditNote header, holding number, date, currency, rate, fiscal year, an
 * optional voucher and totals, plus version and audit fields. Its lines are DebitCreditNoteItem
 * rows, and BillItem rows can also refer to it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.DebitCreditNote")]
public class DebitCreditNote
{
    public DebitCreditNote()
    {
        // Both collections start empty, so lines can be added to a new note before it is saved.
        this.BillItem = new HashSet<BillItem>();
        this.DebitCreditNoteItem = new HashSet<DebitCreditNoteItem>();
    }

    /// <summary>
    /// The key is not generated by the database and must be assigned before insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DebitCreditNoteID { get; set; }

    public int Number { get; set; }

    public DateTime Date { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Rate { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    /// <summary>
    /// Nullable, so a note can be stored without a voucher, in which case Voucher stays null.
    /// </summary>
    public int? VoucherRef { get; set; }

    public int FiscalYearRef { get; set; }

    public decimal SumAmount { get; set; }

    /// <summary>
    /// Only the base-currency total is nullable; SumAmount always holds a value and defaults to 0.
    /// </summary>
    public decimal? SumAmountInBaseCurrency { get; set; }

    public virtual Voucher Voucher { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual ICollection<BillItem> BillItem { get; set; }

    public virtual Currency Currency { get; set; }

    public virtual ICollection<DebitCreditNoteItem> DebitCreditNoteItem { get; set; }
}
