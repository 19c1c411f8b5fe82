/*
 * Maps one row of the CNT.GuaranteeOperation table. Each row is an action recorded against a
 * guarantee on a date, with an int Type and State, an optional price and extension date, and
 * optional links to a voucher, payment, receipt and refund cheque. GuaranteeRef and FiscalYearRef
 * are non-nullable, so every row must name a guarantee and a fiscal year. The four other Ref
 * columns are nullable, so their matching virtual navigations can be null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("CNT.GuaranteeOperation")]
    public class GuaranteeOperation
    {

        /// <summary>
        /// DatabaseGeneratedOption.None means the database does not assign this key. The caller
        /// must set a unique value before inserting, or two new rows left at 0 would share one key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GuaranteeOperationID { get; set; }
        public int GuaranteeRef { get; set; }
        public System.DateTime Date { get; set; }
        public int Type { get; set; }
        public Nullable<decimal> Price { get; set; }
        public Nullable<System.DateTime> ExtensionDate { get; set; }
        public int State { get; set; }
        /// <summary>
        /// The voucher, payment, receipt and refund cheque refs are independent nullable ints, so
        /// nothing here stops several of them being set on one row, or none.
        /// </summary>
        public Nullable<int> VoucherRef { get; set; }
        public Nullable<int> PaymentRef { get; set; }
        public Nullable<int> ReceiptRef { get; set; }
        public Nullable<int> RefundChequeRef { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }
        /// <summary>
        /// Version is a plain int with no concurrency attribute, so EF treats it as an ordinary
        /// column.
        /// </summary>
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }

        public virtual Voucher Voucher { get; set; }
        public virtual Guarantee Guarantee { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
        public virtual RefundCheque RefundCheque { get; set; }
    }
}
