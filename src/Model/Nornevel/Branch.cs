/*
 * Maps a branch in PAY.Branch. It holds a type, party, code, contract number, count of persons
 * without insurance, adjustment type, cost center values and workshop details, plus three separate
 * collections of Contract1 rows.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("PAY.Branch")]
public class Branch
{
    /// <summary>
    /// Three collections of the same Contract1 type stand for three separate relationships to this
    /// branch, so adding a contract to the wrong one links it the wrong way. Each collection starts
    /// empty.
    /// </summary>
    public Branch()
    {
        this.Contract1 = new HashSet<Contract1>();
        this.Contract11 = new HashSet<Contract1>();
        this.Contract12 = new HashSet<Contract1>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BranchId { get; set; }

    public int Type { get; set; }

    public int BranchPartyRef { get; set; }

    [StringLength(40)]
    public string Code { get; set; }

    [StringLength(40)]
    public string ContractNumber { get; set; }

    public int NoInsurancePersonsCount { get; set; }

    public int AdjustmentType { get; set; }

    /// <summary>
    /// CostCenterRef and CostCenterDlRef are both nullable and are set independently; nothing here
    /// keeps them in step.
    /// </summary>
    public int? CostCenterRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public int? CostCenterDlRef { get; set; }

    [StringLength(200)]
    public string WorkshopName { get; set; }

    [StringLength(200)]
    public string Company { get; set; }

    [StringLength(500)]
    public string WorkshopAddress { get; set; }

    public virtual Party Party { get; set; }
    public virtual ICollection<Contract1> Contract1 { get; set; }
    public virtual ICollection<Contract1> Contract11 { get; set; }
    public virtual ICollection<Contract1> Contract12 { get; set; }
}
