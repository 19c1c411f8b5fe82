/*
 * Maps a sale line to the DST.ProductSaleLine table. It holds a code, two titles and audit fields,
 * plus three collections of link rows to items, parties and stocks, and each link row points back
 * through its ProductSaleLineRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.ProductSaleLine")]
    public class ProductSaleLine
    {
        /// <summary>
        /// Empty HashSets keep the three collections non-null on a new line, so link rows can be
        /// added before the line is saved.
        /// </summary>
        public ProductSaleLine()
        {
            this.ProductSaleLineItem = new HashSet<ProductSaleLineItem>();
            this.ProductSaleLineParty = new HashSet<ProductSaleLineParty>();
            this.ProductSaleLineStock = new HashSet<ProductSaleLineStock>();
        }

        /// <summary>
        /// The database does not generate this key, so a unique ID must be assigned before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ProductSaleLineId { get; set; }

        [Required]
        [StringLength(250)]
        public string Code { get; set; }

        [Required]
        [StringLength(250)]
        public string Title { get; set; }

        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual ICollection<ProductSaleLineItem> ProductSaleLineItem { get; set; }

        public virtual ICollection<ProductSaleLineParty> ProductSaleLineParty { get; set; }

        public virtual ICollection<ProductSaleLineStock> ProductSaleLineStock { get; set; }
    }
}
