/*
 * Link row in DST.ProductSaleLineParty pairing a sale line with a party by ProductSaleLineRef and
 * PartyRef; each row's ID is set by the code that creates it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ProductSaleLineParty")]
    public class ProductSaleLineParty
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ProductSaleLinePartyId { get; set; }

        public int ProductSaleLineRef { get; set; }

        public int PartyRef { get; set; }

        public virtual ProductSaleLine ProductSaleLine { get; set; }

        public virtual Party Party { get; set; }
    }
}
