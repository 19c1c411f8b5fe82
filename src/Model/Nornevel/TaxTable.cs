/*
 * Entity for the PAY.TaxTable header: a titled, dated table within a tax group that owns a set of
 * TaxTableItem rows, each pointing back through TaxTableRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.TaxTable")]
    public class TaxTable
    {
        /// <summary>
        /// Starts TaxTableItem as an empty set, so items can be added to a new table without a null
        /// check.
        /// </summary>
        public TaxTable()
        {
            this.TaxTableItem = new HashSet<TaxTableItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TaxTableId { get; set; }
        /// <summary>
        /// Required and capped at 250 characters, so validation rejects a missing title before
        /// save; Title_En below follows the same rules.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        public int TaxGroupRef { get; set; }
        public System.DateTime Date { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }

        public virtual TaxGroup TaxGroup { get; set; }
        public virtual ICollection<TaxTableItem> TaxTableItem { get; set; }
    }
}
