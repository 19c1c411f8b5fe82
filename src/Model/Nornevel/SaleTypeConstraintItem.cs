/*
 * Maps a DST.SaleTypeConstraintItem row that links one SaleTypeConstraint header, through
 * SaleTypeConstraintRef, to one SaleType, through SaleTypeRef. It carries its own Version but no
 * other audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.SaleTypeConstraintItem")]
    public class SaleTypeConstraintItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SaleTypeConstraintItemID { get; set; }
        public int SaleTypeConstraintRef { get; set; }
        public int SaleTypeRef { get; set; }
        public int Version { get; set; }

        public virtual SaleTypeConstraint SaleTypeConstraint { get; set; }
        public virtual SaleType SaleType { get; set; }
    }
}
