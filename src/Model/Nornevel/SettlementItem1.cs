/*
 * Maps one PAY.SettlementItem line that belongs to a Settlement1 through SettlementRef. It holds
 * an amount, a Type code, an account reference in AccoungSLRef and bilingual descriptions.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.SettlementItem")]
    public class SettlementItem1
    {
        /// <summary>
        /// Key is required because the class name ends in 1, so the convention would expect
        /// SettlementItem1ID.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SettlementItemID { get; set; }
        public int SettlementRef { get; set; }
        public int RowNumber { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }
        public decimal Amount { get; set; }
        public int AccoungSLRef { get; set; }
        public int Type { get; set; }
        public int Version { get; set; }

        public virtual Account Account { get; set; }
        public virtual Settlement1 Settlement1 { get; set; }
    }
}
