/*
 * Maps the RPA.PartySettlement header: a numbered, dated settlement for a party in a currency and
 * fiscal year. It may link to a receipt header, a payment header or a voucher, and it owns a set
 * of PartySettlementItem rows. Besides the header rate, it keeps a remaining-amount figure with
 * its own base-currency amount and rate. The constructor starts the item set empty so items can be
 * added before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("RPA.PartySettlement")]
public class PartySettlement
{
    public PartySettlement()
    {
       PartySettlementItem = new HashSet<PartySettlementItem>();
    }

    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartySettlementID { get; set; }

    public int Number { get; set; }

    public DateTime Date { get; set; }

    public int State { get; set; }

    public int PartyRef { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Rate { get; set; }

    /// <summary>
    /// These three fields are stored values, and nothing in this class computes one from another.
    /// </summary>
    public decimal SettlementByRemainingAmount { get; set; }

    public decimal SettlementByRemainingAmountInBaseCurrency { get; set; }

    public decimal SettlementByRemainingRate { get; set; }

    public int? ReceiptHeaderRef { get; set; }

    public int? PaymentHeaderRef { get; set; }

    public int SettlementType { get; set; }

    [StringLength(4000)]
    public string Description { get; set; }

    public int FiscalYearRef { get; set; }

    public int? VoucherRef { get; set; }
    [Required]
    [StringLength(50)]
    public string CreatorForm { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public int Version { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual ICollection<PartySettlementItem> PartySettlementItem { get; set; }

}
