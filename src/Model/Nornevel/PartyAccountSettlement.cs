/*
 * Maps one row of the RPA.PartyAccountSettlement table as an Entity Framework entity. Each row is
 * a settlement header tied to a party, currency, fiscal year and optional voucher, and it owns
 * collections of its items and other dependent rows. Keys are assigned by the application, not the
 * database. The constructor seeds every collection, so a new header can take children before it is
 * saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("RPA.PartyAccountSettlement")]
public class PartyAccountSettlement
{
    /// <summary>
    /// Starting each collection as an empty HashSet lets callers add children to a new instance
    /// without a null check.
    /// </summary>
    public PartyAccountSettlement()
    {
        CustomerReceiptInfo = new HashSet<CustomerReceiptInfo>();
        DebtCollectionListInvoice = new HashSet<DebtCollectionListInvoice>();
        ShredItem = new HashSet<ShredItem>();
        PartyAccountSettlementItem = new HashSet<PartyAccountSettlementItem>();
    }
    /// <summary>
    /// With generation set to None the key must be filled in before insert, and two new headers
    /// given the same value will clash on the primary key when saved.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartyAccountSettlementID { get; set; }
    public int Number { get; set; }
    public DateTime Date { get; set; }
    public int State { get; set; }
    public int PartyRef { get; set; }
    public int PartyAccountSettlementType { get; set; }
    public int CurrencyRef { get; set; }
    public decimal Rate { get; set; }

    [StringLength(4000)]
    public string Description { get; set; }

    [StringLength(4000)]
    public string Description_En { get; set; }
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
    public int? OldPartySettlementID { get; set; }

    public virtual Voucher Voucher { get; set; }

    public virtual ICollection<CustomerReceiptInfo> CustomerReceiptInfo { get; set; }

    public virtual ICollection<DebtCollectionListInvoice> DebtCollectionListInvoice { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual Currency Currency { get; set; }

    public virtual Party Party { get; set; }

    public virtual ICollection<ShredItem> ShredItem { get; set; }

    public virtual ICollection<PartyAccountSettlementItem> PartyAccountSettlementItem { get; set; }
}
