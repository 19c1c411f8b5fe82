/*
 * Maps an INV.ItemCategory row, a numbered and titled category. The constructor starts its items
 * and marketing-diskett mapper collections empty, so new categories never expose null collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ItemCategory")]
    public class ItemCategory
    {
        public ItemCategory()
        {
            this.MarketingDiskettItemCategoryMapper = new HashSet<MarketingDiskettItemCategoryMapper>();
            this.Item = new HashSet<Item>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemCategoryID { get; set; }
        public int Code { get; set; }
        /// <summary>
        /// Required rejects a null, empty or whitespace-only title, and StringLength caps it at
        /// 4000 characters.
        /// </summary>
        [Required]
        [StringLength(4000)]
        public string Title { get; set; }
        public int Version { get; set; }
    
        public virtual ICollection<MarketingDiskettItemCategoryMapper> MarketingDiskettItemCategoryMapper { get; set; }
        public virtual ICollection<Item> Item { get; set; }
    }
}
