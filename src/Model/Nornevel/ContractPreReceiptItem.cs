/*
 * Maps CNT.ContractPreReceiptItem, a dated amount on a contract with a Type and RowNumber,
 * optionally linked to a ReceiptHeader and a PaymentHeader. The Key attribute marks PreReceiptID
 * because that name does not follow the class-name convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractPreReceiptItem")]
    public class ContractPreReceiptItem
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PreReceiptID { get; set; }

        /// <summary>
        /// ReceiptRef, ReceiptNumber and PaymentRef are all nullable, so a row need not point at a
        /// receipt or payment.
        /// </summary>
        public int? ReceiptRef { get; set; }

        public int? ReceiptNumber { get; set; }

        public int ContractRef { get; set; }

        public int RowNumber { get; set; }

        public DateTime Date { get; set; }

        public decimal Price { get; set; }

        public int Type { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public int? PaymentRef { get; set; }

        public virtual Contract Contract { get; set; }

        public virtual PaymentHeader PaymentHeader { get; set; }

        public virtual ReceiptHeader ReceiptHeader { get; set; }
    }
}
