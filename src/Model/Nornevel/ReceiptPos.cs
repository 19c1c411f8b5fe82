/*
 * Maps a receipt taken through a POS device to RPA.ReceiptPos, with amount, currency and tracking
 * code, under one ReceiptHeader. PosSettlementReceipt rows refer back to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ReceiptPos")]
    public class ReceiptPos
    {
        public ReceiptPos()
        {
            this.PosSettlementReceipt = new HashSet<PosSettlementReceipt>();
        }

        /// <summary>
        /// The application sets this key, not the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReceiptPosId { get; set; }
        public int PosRef { get; set; }
        public decimal Amount { get; set; }
        /// <summary>
        /// The lower-case name state maps by convention to a column of that exact name.
        /// </summary>
        public int state { get; set; }
        public int Version { get; set; }
        public int ReceiptHeaderRef { get; set; }
        public int HeaderNumber { get; set; }
        public DateTime HeaderDate { get; set; }
        public int CurrencyRef { get; set; }
        public decimal Rate { get; set; }
        public decimal AmountInBaseCurrency { get; set; }
        /// <summary>
        /// TrackingCode is optional text of up to 100 characters.
        /// </summary>
        [StringLength(100)]
        public string TrackingCode { get; set; }

        public virtual Currency Currency { get; set; }
        public virtual Pos Pos { get; set; }
        public virtual ICollection<PosSettlementReceipt> PosSettlementReceipt { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
    }
}
