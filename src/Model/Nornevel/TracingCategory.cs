/*
 * Maps the INV.TracingCategory table as an Entity Framework entity that groups Item and Tracing
 * rows under a category with required titles in two languages and creator and modifier fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("INV.TracingCategory")]
    public class TracingCategory
    {
        /// <summary>
        /// Both collections start as empty HashSets, so a new category can take children before it
        /// is saved without a null check.
        /// </summary>
        public TracingCategory()
        {
            this.Item = new HashSet<Item>();
            this.Tracing = new HashSet<Tracing>();
        }
    
        /// <summary>
        /// The database does not generate this key, so the caller must assign a unique
        /// TracingCategoryID before inserting.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TracingCategoryID { get; set; }

        [Required]
        [StringLength(250)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        public bool IsFixed { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    
        public virtual ICollection<Item> Item { get; set; }
        public virtual ICollection<Tracing> Tracing { get; set; }
    }
}
