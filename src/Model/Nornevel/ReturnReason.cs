/*
 * Maps a row of the DST.ReturnReason table to an entity with bilingual titles, an active flag and
 * audit fields. It exposes the return order items and returned invoice items that refer to it as
 * virtual collections that Entity Framework can load on demand.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ReturnReason")]
    public class ReturnReason
    {
        /// <summary>
        /// Both child collections start as empty sets, so code can add to a new, unsaved reason
        /// without a null check.
        /// </summary>
        public ReturnReason()
        {
            this.ReturnOrderItem = new HashSet<ReturnOrderItem>();
            this.ReturnedInvoiceItem = new HashSet<ReturnedInvoiceItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReturnReasonID { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        public bool IsActive { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual ICollection<ReturnOrderItem> ReturnOrderItem { get; set; }
        public virtual ICollection<ReturnedInvoiceItem> ReturnedInvoiceItem { get; set; }
    }
}
