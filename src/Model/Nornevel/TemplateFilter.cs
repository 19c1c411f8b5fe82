/*
 * Entity for a MSG.TemplateFilter row under the Template given by TemplateRef: a required
 * parameter name with integer condition and operator codes.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.TemplateFilter")]
    public class TemplateFilter
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TemplateFilterID { get; set; }
        public int TemplateRef { get; set; }
        [Required]
        [StringLength(100)]
        public string ParameterName { get; set; }
        /// <summary>
        /// Both codes are plain ints with no range check in this class.
        /// </summary>
        public int FilterCondition { get; set; }
        public int Operator { get; set; }

        public virtual Template Template { get; set; }
    }
}
