/*
 * Maps a party's share in the commission of one returned invoice in
 * SLS.ReturnedInvoiceCommissionBroker: a required sale portion percent and an optional manual
 * commission amount that stays null when none is given. The caller assigns the key.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.ReturnedInvoiceCommissionBroker")]
    public class ReturnedInvoiceCommissionBroker
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnedInvoiceCommissionBrokerID { get; set; }
        public int ReturnedInvoiceRef { get; set; }
        public int PartyRef { get; set; }
        public decimal SalePortionPercent { get; set; }
        public Nullable<decimal> ManualCommissionAmount { get; set; }
    
        public virtual Party Party { get; set; }
        public virtual ReturnedInvoice ReturnedInvoice { get; set; }
    }
}
