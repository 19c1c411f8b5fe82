/*
 * Row of a CommissionCalculation holding two nullable references, one to an invoice item and one
 * to a returned invoice item. Nothing here requires exactly one of them to be set, so either, both
 * or neither may be filled.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionCalculationInvoice")]
    public class CommissionCalculationInvoice
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionCalculationInvoiceID { get; set; }

        public int CommissionCalculationRef { get; set; }

        public int? InvoiceItemRef { get; set; }

        public int? ReturnedInvoiceItemRef { get; set; }

        public virtual CommissionCalculation CommissionCalculation { get; set; }

        public virtual InvoiceItem InvoiceItem { get; set; }

        public virtual ReturnedInvoiceItem ReturnedInvoiceItem { get; set; }
    }
}
