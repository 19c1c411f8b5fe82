/*
 * Maps a bill of loading in POM.BillOfLoading: transporter, number, date, currency and rate,
 * allotment type, transport source, destination and type, a set of totals, and links to a voucher,
 * account, payment header and fiscal year. It also holds collections of its own items, bill items,
 * VAT items and MarketingDisketteItem1396 rows.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("POM.BillOfLoading")]
public class BillOfLoading
{
    /// <summary>
    /// The four collections start empty, so items can be added to a new bill of loading before it
    /// is saved.
    /// </summary>
    public BillOfLoading()
    {
        this.BillItem = new HashSet<BillItem>();
        this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
        this.VatItem = new HashSet<VatItem>();
        this.BillOfLoadingItem = new HashSet<BillOfLoadingItem>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BillOfLoadingID { get; set; }

    public int TransporterDLRef { get; set; }

    public int Number { get; set; }

    public DateTime Date { get; set; }

    public int CurrencyRef { get; set; }

    /// <summary>
    /// CurrencyRate is non-nullable, so it is 0 unless it is set.
    /// </summary>
    public decimal CurrencyRate { get; set; }

    public int AllotmentType { get; set; }

    [StringLength(4000)]
    public string Description { get; set; }

    public int? TransportSourceRef { get; set; }

    public int? TransportDestinationRef { get; set; }

    [StringLength(100)]
    public string TransportType { get; set; }

    /// <summary>
    /// Each total comes as a pair, one in document currency and one in base currency, and all are
    /// nullable. This class stores them as given and never derives one from the other or from the
    /// items, so code that changes prices, CurrencyRate or items must refresh both sides of each
    /// pair.
    /// </summary>
    public decimal? TotalPrice { get; set; }

    public decimal? TotalPriceInBaseCurrency { get; set; }

    public decimal? TotalDiscount { get; set; }

    public decimal? TotalDiscountInBaseCurrency { get; set; }

    public decimal? TotalAddition { get; set; }

    public decimal? TotalAdditionInBaseCurrency { get; set; }

    public decimal? TotalTax { get; set; }

    public decimal? TotalTaxInBaseCurrency { get; set; }

    public decimal? TotalDuty { get; set; }

    public decimal? TotalDutyInBaseCurrency { get; set; }

    public decimal? TotalNetPrice { get; set; }

    public decimal? TotalNetPriceInBaseCurrency { get; set; }

    public int? VoucherRef { get; set; }

    public int? SLAccountRef { get; set; }

    public int? PaymentHeaderRef { get; set; }

    public int FiscalYearRef { get; set; }

    /// <summary>
    /// Unlike in Bank and BankAccount, these audit fields are non-nullable. Creator and
    /// LastModifier hold 0, and the dates hold DateTime.MinValue, unless they are assigned.
    /// </summary>
    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public int Version { get; set; }

    public virtual Account Account { get; set; }
    public virtual DL DL { get; set; }
    public virtual Voucher Voucher { get; set; }
    public virtual FiscalYear FiscalYear { get; set; }
    public virtual ICollection<BillItem> BillItem { get; set; }
    public virtual Currency Currency { get; set; }
    /// <summary>
    /// There are two Location navigations, so the mapping must say which of TransportSourceRef and
    /// TransportDestinationRef each one follows; no attribute in this class fixes that.
    /// </summary>
    public virtual Location Location { get; set; }
    public virtual Location Location1 { get; set; }
    public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
    public virtual ICollection<VatItem> VatItem { get; set; }
    public virtual PaymentHeader PaymentHeader { get; set; }
    public virtual ICollection<BillOfLoadingItem> BillOfLoadingItem { get; set; }
}
