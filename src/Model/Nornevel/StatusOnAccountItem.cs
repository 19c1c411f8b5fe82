/*
 * Entity for the CNT.StatusOnAccountItem table: a dated, priced entry under a Status row that may
 * point at a receipt header, a payment header, or neither.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.StatusOnAccountItem")]
    public class StatusOnAccountItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int StatusOnAccountItemID { get; set; }
        public int StatusRef { get; set; }
        public Nullable<int> ReceiptRef { get; set; }
        public Nullable<int> PaymentRef { get; set; }
        public System.DateTime Date { get; set; }
        public decimal Price { get; set; }
        public int Type { get; set; }
        /// <summary>
        /// Optional, since it has no Required attribute, and limited to 250 characters like
        /// Description_En below.
        /// </summary>
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Status Status { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
    }
}
