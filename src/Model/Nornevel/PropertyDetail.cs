/*
 * Entity for INV.PropertyDetail: one titled detail of a property, linked by the required int
 * PropertyRef, with a caller-assigned ID and a Title of at most 256 characters.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.PropertyDetail")]
    public class PropertyDetail
    {

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PropertyDetailID { get; set; }

        [Required]
        [StringLength(256)]
        public string Title { get; set; }

        public int PropertyRef { get; set; }

        public int Version { get; set; }

        public virtual Property Property { get; set; }
    }
}
