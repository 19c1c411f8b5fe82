/*
 * Maps an SLS.InvoiceItemAdditionFactor row recording one addition factor's value on one invoice
 * item, both as entered and in base currency, with an application-assigned key.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.InvoiceItemAdditionFactor")]
    public class InvoiceItemAdditionFactor
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InvoiceItemAdditionFactorID { get; set; }
        public int InvoiceItemRef { get; set; }
        public int AdditionFactorRef { get; set; }
        public decimal Value { get; set; }
        public decimal ValueInBaseCurrency { get; set; }

        public virtual AdditionFactor AdditionFactor { get; set; }
        public virtual InvoiceItem InvoiceItem { get; set; }
    }
}
