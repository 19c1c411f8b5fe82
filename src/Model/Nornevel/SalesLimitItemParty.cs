/*
 * Maps a DST.SalesLimitItemParty row that gives one party's quantity and secondary quantity under
 * one SalesLimitItem. Both quantities are nullable, so either may be left unset.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.SalesLimitItemParty")]
    public class SalesLimitItemParty
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SalesLimitItemPartyId { get; set; }
        public int SalesLimitItemRef { get; set; }
        public int PartyRef { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SecondaryQuantity { get; set; }

        public virtual SalesLimitItem SalesLimitItem { get; set; }
        public virtual Party Party { get; set; }
    }
}
