/*
 * Maps a line of RPA.PartySettlementItem under one PartySettlement, optionally pointing at an
 * invoice or a commission calculation. Its amount, base-currency amount, rate and remaining amount
 * are all stored rather than derived.
 */
namespace LorviVan.Model.Nornevel;

[System.ComponentModel.DataAnnotations.Schema.Table("RPA.PartySettlementItem")]
public class PartySettlementItem
{
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None)]
    public int PartySettlementItemID { get; set; }

    public int PartySettlementRef { get; set; }

    public int? InvoiceRef { get; set; }

    public int? CommissionCalculationRef { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Rate { get; set; }

    public decimal Amount { get; set; }

    public decimal AmountInBaseCurrency { get; set; }

    public decimal RemainingAmount { get; set; }

    public virtual PartySettlement PartySettlement { get; set; }
}
