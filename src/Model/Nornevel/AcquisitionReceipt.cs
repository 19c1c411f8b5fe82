/*
 * Entity Framework entity for one receipt row. It holds the receipt's number, date, currency and
 * rate, optional accounting and voucher links, fiscal year and audit fields. Its navigation
 * properties let queries reach the related account, DL, voucher, currency and fiscal year, and the
 * receipt's item rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.AcquisitionReceipt")]
public class AcquisitionReceipt
{
    /// <summary>
    /// The key is not generated by the database, so the caller must assign a unique ID before the
    /// row is inserted.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AcquisitionReceiptID { get; set; }

    public int Number { get; set; }

    public DateTime Date { get; set; }

    public int CurrencyRef { get; set; }

    public decimal CurrencyRate { get; set; }

    public int Type { get; set; }

    [StringLength(4000)]
    public string Description { get; set; }

    [StringLength(4000)]
    public string Description_En { get; set; }

    /// <summary>
    /// These references are nullable, so a receipt can be saved without these accounting links or a
    /// voucher.
    /// </summary>
    public int? AccountingDLRef { get; set; }

    public int? AccountingSLRef { get; set; }

    public int FiscalYearRef { get; set; }

    public int? VoucherRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual Account Account { get; set; }

    /// <summary>
    /// This starts as an empty set on a new instance, so items can be added before anything is
    /// loaded.
    /// </summary>
    public virtual ICollection<AcquisitionReceiptItem> AcquisitionReceiptItem { get; set; } = new HashSet<AcquisitionReceiptItem>();

    public virtual DL DL { get; set; }

    public virtual Voucher Voucher { get; set; }

    public virtual Currency Currency { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }
}
