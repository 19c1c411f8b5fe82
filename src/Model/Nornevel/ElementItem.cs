/*
 * Maps a row of the PAY.ElementItem table, which links an element to a related element with an
 * optional coefficient and an integer type, and has a navigation for each side.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.ElementItem")]
    public class ElementItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ElementItemId { get; set; }

        public int ElementRef { get; set; }

        public int RelatedElementRef { get; set; }

        public decimal? Coefficient { get; set; }

        public int Type { get; set; }

        public virtual Element Element { get; set; }

        public virtual Element Element1 { get; set; }
    }
}
