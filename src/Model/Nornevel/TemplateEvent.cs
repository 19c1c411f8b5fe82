/*
 * Entity for a MSG.TemplateEvent row: a required event key of up to 200 characters attached to the
 * Template given by TemplateRef.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.TemplateEvent")]
    public class TemplateEvent
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TemplateEventID { get; set; }
        public int TemplateRef { get; set; }
        [Required]
        [StringLength(200)]
        public string EventKey { get; set; }

        public virtual Template Template { get; set; }
    }
}
