/*
 * Amount line of a CommissionCalculation, with optional links to an item, an invoice and a
 * returned invoice.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionCalculationItem")]
    public class CommissionCalculationItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionCalculationItemID { get; set; }

        public int CommissionCalculationRef { get; set; }

        public int? ItemRef { get; set; }

        public int? InvoiceRef { get; set; }

        public int? ReturnedInvoiceRef { get; set; }

        /// <summary>
        /// Amount is required while every link is nullable, so a line can carry an amount with no
        /// item or document at all.
        /// </summary>
        public decimal Amount { get; set; }

        public virtual Item Item { get; set; }

        public virtual CommissionCalculation CommissionCalculation { get; set; }

        public virtual Invoice Invoice { get; set; }

        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    }
}
