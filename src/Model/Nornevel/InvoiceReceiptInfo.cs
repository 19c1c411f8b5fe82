/*
 * Maps an SLS.InvoiceReceiptInfo row splitting what was received for an invoice into discount,
 * amount, POS and draft figures, with an application-assigned key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.InvoiceReceiptInfo")]
    public class InvoiceReceiptInfo
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InvoiceReceiptInfoID { get; set; }
        public int InvoiceRef { get; set; }
        public decimal Discount { get; set; }
        public decimal Amount { get; set; }
        public decimal PosAmount { get; set; }
        public decimal DraftAmount { get; set; }
        /// <summary>
        /// Nullable, so a receipt row can exist with no party account settlement item attached.
        /// </summary>
        public Nullable<int> PartyAccountSettlementItemRef { get; set; }
        
        public virtual PartyAccountSettlementItem PartyAccountSettlementItem { get; set; }
        public virtual Invoice Invoice { get; set; }
    }
}
