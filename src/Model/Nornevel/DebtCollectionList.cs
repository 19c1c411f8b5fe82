/*
 * Entity for DST.DebtCollectionList, a numbered and dated list for one debt-collector party,
 * currency and fiscal year. Its invoice rows are DebtCollectionListInvoice entries, and it also
 * groups CustomerReceiptInfo rows. It carries an integer State, a version, audit fields and a flag
 * recording whether a device modified it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("DST.DebtCollectionList")]
public class DebtCollectionList
{
    public DebtCollectionList()
    {
        // Both collections start empty, so rows can be attached to a new list without a null
        // check.
        this.CustomerReceiptInfo = new HashSet<CustomerReceiptInfo>();
        this.DebtCollectionListInvoice = new HashSet<DebtCollectionListInvoice>();
    }

    /// <summary>
    /// The key is assigned by the application, not by the database.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DebtCollectionListId { get; set; }

    public DateTime Date { get; set; }

    public int Number { get; set; }

    public int DebtCollectorPartyRef { get; set; }

    public int CurrencyRef { get; set; }

    public decimal Rate { get; set; }

    public int State { get; set; }

    public int FiscalYearRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public bool IsModifiedByDevice { get; set; }

    public virtual ICollection<CustomerReceiptInfo> CustomerReceiptInfo { get; set; }

    public virtual Currency Currency { get; set; }

    public virtual Party Party { get; set; }

    public virtual FiscalYear FiscalYear { get; set; }

    public virtual ICollection<DebtCollectionListInvoice> DebtCollectionListInvoice { get; set; }
}
