/*
 * Maps each row of the RPA.DocSpecification table to an entity with a key the caller assigns, a
 * required table name of up to 100 characters and two optional descriptions.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.DocSpecification")]
    public class DocSpecification
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int DocSpecificationId { get; set; }

        [Required]
        [StringLength(100)]
        public string TableName { get; set; }

        [StringLength(100)]
        public string Description { get; set; }

        [StringLength(100)]
        public string Description_En { get; set; }
    }
}
