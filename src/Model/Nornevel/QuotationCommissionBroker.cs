/*
 * Entity for SLS.QuotationCommissionBroker linking a quotation to a party with a
 * SalePortionPercent; the ID is assigned by the caller, since the database does not generate it.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.QuotationCommissionBroker")]
    public class QuotationCommissionBroker
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int QuotationCommissionBrokerID { get; set; }

        public int QuotationRef { get; set; }

        public int PartyRef { get; set; }

        public decimal SalePortionPercent { get; set; }


        public virtual Party Party { get; set; }

        public virtual Quotation Quotation { get; set; }
    }
}
