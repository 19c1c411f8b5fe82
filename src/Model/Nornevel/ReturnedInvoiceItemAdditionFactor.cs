/*
 * Maps the value of one addition factor on a returned invoice line in
 * SLS.ReturnedInvoiceItemAdditionFactor, in both invoice and base currency. Both required
 * references and the key, which the database does not generate, must be set before saving.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ReturnedInvoiceItemAdditionFactor")]
    public class ReturnedInvoiceItemAdditionFactor
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnedInvoiceItemAdditionFactorID { get; set; }
        public int ReturnedInvoiceItemRef { get; set; }
        public int AdditionFactorRef { get; set; }
        public decimal Value { get; set; }
        public decimal ValueInBaseCurrency { get; set; }
    
        public virtual AdditionFactor AdditionFactor { get; set; }
        public virtual ReturnedInvoiceItem ReturnedInvoiceItem { get; set; }
    }
}
