/*
 * Entity Framework entity for table RPA.PosSettlementReceipt, a join row linking a PosSettlement
 * to a ReceiptPos through foreign keys, plus a Version column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.PosSettlementReceipt")]
    public partial class PosSettlementReceipt
    {
        /// <summary>
        /// The database does not generate this key, so the caller must set it before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PosSettlementReceiptID { get; set; }
        public int PosSettlementRef { get; set; }
        public int ReceiptPosRef { get; set; }
        public int Version { get; set; }
    
        public virtual PosSettlement PosSettlement { get; set; }
        public virtual ReceiptPos ReceiptPos { get; set; }
    }
}
