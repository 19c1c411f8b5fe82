/*
 * Maps one DST.SalesLimitItem row that places an item under a SalesLimit header, optionally with a
 * tracing link. It owns the SalesLimitItemParty rows that set quantities for each party.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.SalesLimitItem")]
    public class SalesLimitItem
    {
        public SalesLimitItem()
        {
            this.SalesLimitItemParty = new HashSet<SalesLimitItemParty>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SalesLimitItemId { get; set; }
        public int SalesLimitRef { get; set; }
        public int ItemRef { get; set; }
        /// <summary>
        /// TracingRef is nullable, so a line may have no Tracing link.
        /// </summary>
        public int? TracingRef { get; set; }

        public virtual SalesLimit SalesLimit { get; set; }
        public virtual Item Item { get; set; }
        public virtual Tracing Tracing { get; set; }
        public virtual ICollection<SalesLimitItemParty> SalesLimitItemParty { get; set; }
    }
}
