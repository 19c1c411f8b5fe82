/*
 * Entity for DST.DebtCollectionListInvoice, one numbered row of a DebtCollectionList with an
 * amount and a discount. The row can refer to an invoice, a returned invoice, a party account
 * settlement or an unexecuted-act reason.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("DST.DebtCollectionListInvoice")]
public class DebtCollectionListInvoice
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DebtCollectionListInvoiceId { get; set; }

    public int DebtCollectionListRef { get; set; }

    public int RowNumber { get; set; }

    /// <summary>
    /// All four refs are nullable, so a row may hold any combination of them, including none.
    /// </summary>
    public int? InvoiceRef { get; set; }

    public decimal Amount { get; set; }

    public decimal Discount { get; set; }

    public int? UnexecutedActReasonRef { get; set; }

    public int? PartyAccountSettlementRef { get; set; }

    public int? ReturnedInvoiceRef { get; set; }

    public virtual DebtCollectionList DebtCollectionList { get; set; }

    public virtual Invoice Invoice { get; set; }

    public virtual PartyAccountSettlement PartyAccountSettlement { get; set; }

    public virtual ReturnedInvoice ReturnedInvoice { get; set; }

    public virtual UnexecutedActReason UnexecutedActReason { get; set; }
}
