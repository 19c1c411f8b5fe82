/*
 * Maps CNT.CostStatementItem, one numbered line of a cost statement. It holds a cost type, an
 * optional item, party and quantity, a price, invoice details and an initial settled amount, and
 * it is linked to settlement debt items.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.CostStatementItem")]
    public class CostStatementItem
    {
        /// <summary>
        /// The settlement debt set starts empty, not null.
        /// </summary>
        public CostStatementItem()
        {
            SettlementDebtItem = new HashSet<SettlementDebtItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CostStatementItemID { get; set; }

        public int CostStatementRef { get; set; }

        public int RowNumber { get; set; }

        public int? ItemRef { get; set; }

        public int CostTypeRef { get; set; }

        public decimal? Quantity { get; set; }
        /// <summary>
        /// Fee is computed by the database. Entity Framework leaves it out of inserts and updates
        /// and reads it back after saving, so setting it in code does not change the stored value.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public decimal? Fee { get; set; }

        public decimal Price { get; set; }

        public int? InvoiceNumber { get; set; }

        public DateTime? InvoiceDate { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public int? SlRef { get; set; }

        public int? PartyRef { get; set; }

        public decimal? InitialSettledValue { get; set; }

        public int? CostSLRef { get; set; }

        public virtual Account Account { get; set; }

        public virtual Cost Cost { get; set; }

        public virtual CostStatement CostStatement { get; set; }

        public virtual Item Item { get; set; }

        public virtual Party Party { get; set; }

        public virtual ICollection<SettlementDebtItem> SettlementDebtItem { get; set; }
    }
}
