/*
 * Entity for INV.Property: a property with two required titles, two flags, a number and audit
 * fields, owning the PropertyDetail rows whose PropertyRef points back to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{


    [Table("INV.Property")]
    public class Property
    {
        /// <summary>
        /// Starts PropertyDetail empty rather than null, so details can be attached to a new
        /// property directly.
        /// </summary>
        public Property()
        {
            this.PropertyDetail = new HashSet<PropertyDetail>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PropertyID { get; set; }

        /// <summary>
        /// Both titles are Required and capped at 120 characters; a null or longer value fails
        /// validation.
        /// </summary>
        [Required]
        [StringLength(120)]
        public string Title { get; set; }

        [Required]
        [StringLength(120)]
        public string Title_En { get; set; }

        public bool IsSelectable { get; set; }

        public bool IsActive { get; set; }

        public int Number { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual ICollection<PropertyDetail> PropertyDetail { get; set; }
    }
}
