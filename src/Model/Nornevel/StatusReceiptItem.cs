/*
 * Entity for the CNT.StatusReceiptItem table: a numbered fee line under a Status row, optionally
 * linked to a receipt header through the nullable ReceiptRef.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.StatusReceiptItem")]
    public class StatusReceiptItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int StatusReceiptItemID { get; set; }
        public int RowNumber { get; set; }
        public int StatusRef { get; set; }
        public int Type { get; set; }
        public decimal Fee { get; set; }
        /// <summary>
        /// A null value leaves the line without a receipt, and ReceiptHeader then loads as null.
        /// </summary>
        public Nullable<int> ReceiptRef { get; set; }

        public virtual Status Status { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
    }
}
