/*
 * Maps an INV.ItemImage row storing an item's full image and its thumbnail as raw byte arrays,
 * alongside a version number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.ItemImage")]
    public class ItemImage
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ItemImageID { get; set; }
        public int ItemRef { get; set; }
        public byte[] Image { get; set; }
        public int Version { get; set; }
        public byte[] Thumbnail { get; set; }

        public virtual Item Item { get; set; }
    }
}
