/*
 * Entity for GNR.DebitCreditNoteItem, one line of a DebitCreditNote. On each of the debit and
 * credit sides it holds a required SL ref, an optional DL ref and an optional type. It also holds
 * amounts in document and base currency, plus two optional texts.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.DebitCreditNoteItem")]
public class DebitCreditNoteItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DebitCreditNoteItemID { get; set; }

    public int DebitCreditNoteRef { get; set; }

    public int RowID { get; set; }

    /// <summary>
    /// SL refs are non-nullable on both sides, while the DL refs and types below may be null.
    /// </summary>
    public int DebitSLRef { get; set; }

    public int CreditSLRef { get; set; }

    public int? DebitDLRef { get; set; }

    public int? CreditDLRef { get; set; }

    public int? DebitType { get; set; }

    public int? CreditType { get; set; }

    public decimal Amount { get; set; }

    public decimal? Rate { get; set; }

    public decimal AmountInBaseCurrency { get; set; }

    /// <summary>
    /// StringLength caps both descriptions at 250 characters, and either may be null.
    /// </summary>
    [StringLength(250)]

    public string? Description { get; set; }

    [StringLength(250)]

    public string? Description_En { get; set; }

    public int Version { get; set; }

    public virtual Account Account { get; set; }

    public virtual Account Account1 { get; set; }

    public virtual DL DL { get; set; }

    public virtual DL DL1 { get; set; }

    public virtual DebitCreditNote DebitCreditNote { get; set; }
}
