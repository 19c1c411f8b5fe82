/*
 * Maps a DST.SaleTypeConstraint row that belongs to one party and groups SaleTypeConstraintItem
 * rows, each of which names a sale type. The header itself carries only its key, the party link
 * and audit fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.SaleTypeConstraint")]
    public class SaleTypeConstraint
    {
        /// <summary>
        /// The item set starts empty so items can be added before the header is saved.
        /// </summary>
        public SaleTypeConstraint()
        {
            this.SaleTypeConstraintItem = new HashSet<SaleTypeConstraintItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SaleTypeConstraintID { get; set; }
        public int PartyRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }

        public virtual Party Party { get; set; }
        public virtual ICollection<SaleTypeConstraintItem> SaleTypeConstraintItem { get; set; }
    }
}
