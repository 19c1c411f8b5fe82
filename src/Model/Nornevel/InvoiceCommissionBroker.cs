/*
 * Maps an SLS.InvoiceCommissionBroker row linking an invoice to a party with a sale portion
 * percentage and an optional manual commission amount; the key is supplied by the application.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.InvoiceCommissionBroker")]
    public class InvoiceCommissionBroker
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InvoiceCommissionBrokerID { get; set; }
        public int InvoiceRef { get; set; }
        public int PartyRef { get; set; }
        public decimal SalePortionPercent { get; set; }
        public Nullable<decimal> ManualCommissionAmount { get; set; }

        public virtual Party Party { get; set; }
        public virtual Invoice Invoice { get; set; }
    }
}
