/*
 * Maps a bank branch in RPA.BankBranch, with its code, bilingual titles and audit fields, and
 * navigations to a Bank and a Location. It also has collections of the guarantees, personnel, bank
 * accounts and receipt cheques tied to the branch.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("RPA.BankBranch")]
public class BankBranch
{
    /// <summary>
    /// The four collections start empty, so related rows can be attached to a new branch before it
    /// is saved.
    /// </summary>
    public BankBranch()
    {
        this.Guarantee = new HashSet<Guarantee>();
        this.Personnel = new HashSet<Personnel>();
        this.BankAccount = new HashSet<BankAccount>();
        this.ReceiptCheque = new HashSet<ReceiptCheque>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BankBranchId { get; set; }

    /// <summary>
    /// BankRef is a non-nullable int while LocationRef is nullable, so a branch always stores a
    /// bank value but may have no location.
    /// </summary>
    public int BankRef { get; set; }

    /// <summary>
    /// Code is optional here, unlike the required Title and Title_En.
    /// </summary>
    [StringLength(250)]
    public string Code { get; set; }

    [Required]
    [StringLength(250)]
    public string Title { get; set; }

    [Required]
    [StringLength(250)]
    public string Title_En { get; set; }

    public int? LocationRef { get; set; }

    public int Version { get; set; }

    public int? Creator { get; set; }

    public DateTime? CreationDate { get; set; }

    public int? LastModifier { get; set; }

    public DateTime? LastModificationDate { get; set; }

    public virtual ICollection<Guarantee> Guarantee { get; set; }
    public virtual Location Location { get; set; }
    public virtual ICollection<Personnel> Personnel { get; set; }
    public virtual Bank Bank { get; set; }
    public virtual ICollection<BankAccount> BankAccount { get; set; }
    public virtual ICollection<ReceiptCheque> ReceiptCheque { get; set; }
}
