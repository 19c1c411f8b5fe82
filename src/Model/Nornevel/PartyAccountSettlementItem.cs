/*
 * Maps a line of RPA.PartyAccountSettlementItem: an amount in a currency that belongs to one
 * settlement header through PartyAccountSettlementRef. It carries optional typed debit and credit
 * references and an IsSettled flag, and both child collections start empty so new items can take
 * rows at once.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("RPA.PartyAccountSettlementItem")]
public class PartyAccountSettlementItem
{
    public PartyAccountSettlementItem()
    {
        InvoiceReceiptChequeInfo = new HashSet<InvoiceReceiptChequeInfo>();
        InvoiceReceiptInfo = new HashSet<InvoiceReceiptInfo>();
    }
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartyAccountSettlementItemID { get; set; }
    public int PartyAccountSettlementRef { get; set; }
    public int CurrencyRef { get; set; }
    public decimal Amount { get; set; }
    /// <summary>
    /// Debit and credit sides are each a nullable type-and-reference pair, so either side may be
    /// left empty.
    /// </summary>
    public int? DebitEntityType { get; set; }
    public int? DebitEntityRef { get; set; }
    public int? CreditEntityType { get; set; }
    public int? CreditEntityRef { get; set; }
    public bool IsSettled { get; set; }
    public int? OldPartySettlementItemID { get; set; }
    public int? OldPartySettlementID { get; set; }

    public virtual PartyAccountSettlement PartyAccountSettlement { get; set; }

    public virtual ICollection<InvoiceReceiptChequeInfo> InvoiceReceiptChequeInfo { get; set; }

    public virtual ICollection<InvoiceReceiptInfo> InvoiceReceiptInfo { get; set; }
    
}
