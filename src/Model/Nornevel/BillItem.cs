/*
 * Maps one row of a bill in GNR.BillItem: a row number, an integer Type, an amount in document and
 * base currency, an entity name, and a set of nullable references to many kinds of document. A
 * navigation property exists for each kind, such as invoice, returned invoice, payment, receipt,
 * refund cheque, customs clearance and shred. The class itself does not limit how many of those
 * references are filled for one row.
 */
namespace LorviVan.Model.Nornevel;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

[Table("GNR.BillItem")]
public class BillItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int BillItemID { get; set; }

    public int BillRef { get; set; }

    /// <summary>
    /// RowID is non-nullable and separate from the BillItemID key. Nothing here keeps row numbers
    /// unique within a bill.
    /// </summary>
    public int RowID { get; set; }

    public int Type { get; set; }

    public int? InvoiceRef { get; set; }

    public int? ReturnedInvoiceRef { get; set; }

    public int? DebitCreditNoteRef { get; set; }

    public int? InventoryReceiptRef { get; set; }

    public int? ServiceInventoryPurchaseInvoiceRef { get; set; }

    public int? PaymentHeaderRef { get; set; }

    public int? ReceiptHeaderRef { get; set; }

    public int? RefundChequeRef { get; set; }

    public int? ShredRef { get; set; }

    /// <summary>
    /// Both amounts are nullable, so a row may carry one, both or neither; when summing, null has
    /// to be handled apart from zero.
    /// </summary>
    public decimal? AmountInBaseCurrency { get; set; }

    public decimal? Amount { get; set; }

    /// <summary>
    /// EntityFullName is stored text of up to 500 characters, kept independently of the linked
    /// document.
    /// </summary>
    [StringLength(500)]
    public string EntityFullName { get; set; }

    public int? PurchaseInvoiceRef { get; set; }

    public int? BillOfLoadingRef { get; set; }

    public int? InsurancePolicyRef { get; set; }

    public int? CommercialOrderRef { get; set; }

    public int? CustomsClearanceRef { get; set; }

    public virtual Bill Bill { get; set; }
    public virtual BillOfLoading BillOfLoading { get; set; }
    public virtual CommercialOrder CommercialOrder { get; set; }
    public virtual CustomsClearance CustomsClearance { get; set; }
    public virtual DebitCreditNote DebitCreditNote { get; set; }
    public virtual InsurancePolicy InsurancePolicy { get; set; }
    public virtual InventoryReceipt InventoryReceipt { get; set; }
    public virtual Invoice Invoice { get; set; }
    public virtual PaymentHeader PaymentHeader { get; set; }
    public virtual PurchaseInvoice PurchaseInvoice { get; set; }
    public virtual ReceiptHeader ReceiptHeader { get; set; }
    public virtual RefundCheque RefundCheque { get; set; }
    public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    public virtual InventoryPurchaseInvoice InventoryPurchaseInvoice { get; set; }
    public virtual Shred Shred { get; set; }
}
