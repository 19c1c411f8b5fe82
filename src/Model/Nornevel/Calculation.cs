/*
 * Maps one calculated value in PAY.Calculation: an element, a date, year and month, a numeric
 * Value and Type, and optional branch, personnel, contract and voucher references. Navigations are
 * declared for all of these except the branch.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("PAY.Calculation")]
public class Calculation
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int CalculationId { get; set; }

    public int ElementRef { get; set; }

    public int? BranchRef { get; set; }

    public int? PersonnelRef { get; set; }

    public DateTime Date { get; set; }

    public decimal Value { get; set; }

    public int Type { get; set; }

    /// <summary>
    /// Year and Month are stored apart from Date, and nothing in this class keeps them consistent
    /// with it.
    /// </summary>
    public int Year { get; set; }

    public int Month { get; set; }

    public int? ContractRef { get; set; }

    public int? VoucherRef { get; set; }

    public virtual Voucher Voucher { get; set; }
    public virtual Contract1 Contract1 { get; set; }
    public virtual Element Element { get; set; }
    public virtual Personnel Personnel { get; set; }
}
