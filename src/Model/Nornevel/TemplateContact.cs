/*
 * Entity for a MSG.TemplateContact row under the Template given by TemplateRef, holding an
 * optional phone string, an optional contact phone reference and type, and a parameter name.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("MSG.TemplateContact")]
    public class TemplateContact
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TemplateContactID { get; set; }
        public int TemplateRef { get; set; }
        [StringLength(20)]
        public string Phone { get; set; }
        public Nullable<int> ContactPhoneRef { get; set; }
        public Nullable<int> ContactType { get; set; }
        [StringLength(100)]
        public string ParameterName { get; set; }

        public virtual Template Template { get; set; }
    }
}
