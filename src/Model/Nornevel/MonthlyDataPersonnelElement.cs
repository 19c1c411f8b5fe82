/*
 * Maps PAY.MonthlyDataPersonnelElement, which holds one typed, optional decimal value under a
 * MonthlyDataPersonnel row and may reference an Element.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PAY.MonthlyDataPersonnelElement")]
    public partial class MonthlyDataPersonnelElement
    {
        /// <summary>
        /// Key is required because this property name does not match the Id convention. Values are
        /// application-assigned.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MonthlyDataPersonnelElementlId { get; set; }
        public int MonthlyDataPersonnelRef { get; set; }
        public int Type { get; set; }
        public Nullable<int> ElementRef { get; set; }
        public Nullable<decimal> Value { get; set; }
    
        public virtual Element Element { get; set; }
        public virtual MonthlyDataPersonnel MonthlyDataPersonnel { get; set; }
    }
}
