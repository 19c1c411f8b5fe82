/*
 * Maps a bank row in the RPA.Bank table for Entity Framework. It holds bilingual titles, an
 * optional tax file code and nullable audit fields, plus five navigation collections for
 * guarantees, personnel, branches, invoice receipt cheque info and receipt cheques.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("RPA.Bank")]
public class Bank
{
    /// <summary>
    /// Each collection starts as an empty HashSet, so code can add related items to a new Bank
    /// before saving it without first checking for null.
    /// </summary>
    public Bank()
    {
        this.Guarantee = new HashSet<Guarantee>();
        this.Personnel = new HashSet<Personnel>();
        this.BankBranch = new HashSet<BankBranch>();
        this.InvoiceReceiptChequeInfo = new HashSet<InvoiceReceiptChequeInfo>();
        this.ReceiptCheque = new HashSet<ReceiptCheque>();
    }

    /// <summary>
    /// With DatabaseGeneratedOption.None the database does not create the key, so callers must
    /// assign a unique BankId before inserting.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BankId { get; set; }

    [Required]
    [StringLength(250)]
    public string Title { get; set; }

    [Required]
    [StringLength(250)]
    public string Title_En { get; set; }

    public int Version { get; set; }

    public int? Creator { get; set; }

    public DateTime? CreationDate { get; set; }

    public int? LastModifier { get; set; }

    public DateTime? LastModificationDate { get; set; }

    [StringLength(50)]
    public string TaxFileCode { get; set; }

    public virtual ICollection<Guarantee> Guarantee { get; set; }
    public virtual ICollection<Personnel> Personnel { get; set; }
    public virtual ICollection<BankBranch> BankBranch { get; set; }
    public virtual ICollection<InvoiceReceiptChequeInfo> InvoiceReceiptChequeInfo { get; set; }
    public virtual ICollection<ReceiptCheque> ReceiptCheque { get; set; }
}
