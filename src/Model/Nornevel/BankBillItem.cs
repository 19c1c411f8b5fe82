/*
 * Maps one line of a bank bill in RPA.BankBillItem, with a voucher number and date, debit and
 * credit amounts and bilingual descriptions. It links to its BankBill and to the reconciliation
 * bank items that match it.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("RPA.BankBillItem")]
public class BankBillItem
{
    public BankBillItem()
    {
        this.ReconciliationBankItem = new HashSet<ReconciliationBankItem>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BankBillItemId { get; set; }

    public int BankBillRef { get; set; }

    [Required]
    [StringLength(20)]
    public string VoucherNumber { get; set; }

    public DateTime VoucherDate { get; set; }

    /// <summary>
    /// Debit and Credit are separate non-nullable decimals, so a line that uses only one side
    /// stores 0 on the other unless it is set.
    /// </summary>
    public decimal Debit { get; set; }

    public decimal Credit { get; set; }

    [StringLength(250)]
    public string Description { get; set; }

    [StringLength(250)]
    public string Description_En { get; set; }

    public int Version { get; set; }

    public virtual BankBill BankBill { get; set; }
    public virtual ICollection<ReconciliationBankItem> ReconciliationBankItem { get; set; }
}
