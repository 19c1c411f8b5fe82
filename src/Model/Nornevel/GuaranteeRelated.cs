/*
 * Pairs two guarantees as parent and child through ParentGuaranteeRef and ChildGuaranteeRef, one
 * pair per row of CNT.GuaranteeRelated, under an ID the caller assigns.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("CNT.GuaranteeRelated")]
    public class GuaranteeRelated
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GuaranteeRelatedID { get; set; }
        public int ParentGuaranteeRef { get; set; }
        public int ChildGuaranteeRef { get; set; }
    
        /// <summary>
        /// Both navigations are typed Guarantee, and their names do not say which Ref each follows,
        /// so don't assume Guarantee is the parent.
        /// </summary>
        public virtual Guarantee Guarantee { get; set; }
        public virtual Guarantee Guarantee1 { get; set; }
    }
}
