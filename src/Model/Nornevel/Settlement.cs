/*
 * Maps a CNT.Settlement header: a numbered, dated settlement of a contract within a fiscal year,
 * optionally tied to a receipt, a payment and a party. It has a Type code, bilingual descriptions
 * and audit fields. Its SettlementItem rows carry amounts for each status, and its
 * SettlementDebtItem rows carry amounts for each cost statement item.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.Settlement")]
    public class Settlement
    {
        /// <summary>
        /// Both child sets start empty so rows can be added to an unsaved settlement.
        /// </summary>
        public Settlement()
        {
            this.SettlementItem = new HashSet<SettlementItem>();
            this.SettlementDebtItem = new HashSet<SettlementDebtItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SettlementID { get; set; }
        public int ContractRef { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// ReceiptRef and PaymentRef are both nullable, so a settlement may reference a receipt, a
        /// payment, both or neither.
        /// </summary>
        public int? ReceiptRef { get; set; }
        public int? PaymentRef { get; set; }
        public int? PartyRef { get; set; }
        public int Type { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Contract Contract { get; set; }
        public virtual ICollection<SettlementItem> SettlementItem { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual PaymentHeader PaymentHeader { get; set; }
        public virtual ReceiptHeader ReceiptHeader { get; set; }
        public virtual ICollection<SettlementDebtItem> SettlementDebtItem { get; set; }
    }
}
