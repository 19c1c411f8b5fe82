/*
 * Maps a broker's commission on one returned invoice in SLS.ReturnedInvoiceBroker, linking a party
 * to the invoice with the commission in invoice and base currency plus a rate; the key must be
 * assigned by the caller.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ReturnedInvoiceBroker")]
    public class ReturnedInvoiceBroker
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnedInvoiceBrokerID { get; set; }
        public int ReturnedInvoiceRef { get; set; }
        public decimal Commission { get; set; }
        public decimal Rate { get; set; }
        public decimal CommissionInBaseCurrency { get; set; }
        public int PartyRef { get; set; }
    
        public virtual Party Party { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    }
}
