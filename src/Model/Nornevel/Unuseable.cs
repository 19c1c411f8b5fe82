/*
 * Maps AST.Unuseable, a numbered and dated document within a fiscal year whose UnuseableItem rows
 * list the assets it covers, each tied to an asset transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("AST.Unuseable")]
    public class Unuseable
    {
        /// <summary>
        /// The item set starts empty, so rows can be added before the header is saved.
        /// </summary>
        public Unuseable()
        {
            this.UnuseableItem = new HashSet<UnuseableItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UnuseableId { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }

        /// <summary>
        /// Both descriptions are optional and capped at 4000 characters each.
        /// </summary>
        [StringLength(4000)]
        public string Description { get; set; }

        [StringLength(4000)]
        public string Description_En { get; set; }
        public int FiscalYearRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<UnuseableItem> UnuseableItem { get; set; }
    }
}
