/*
 * Maps a GNR.MarketingDiskettItemCategoryMapper row that links an Item to category values, with
 * audit fields.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDiskettItemCategoryMapper")]
    public partial class MarketingDiskettItemCategoryMapper
    {
        /// <summary>
        /// The application supplies this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDiskettItemCategoryMapperID { get; set; }
        public int ItemRef { get; set; }
        /// <summary>
        /// Only ItemCategory95Ref is nullable. ItemCategory96 is a required integer, and the class
        /// has a single ItemCategory navigation.
        /// </summary>
        public Nullable<int> ItemCategory95Ref { get; set; }
        public int ItemCategory96 { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual ItemCategory ItemCategory { get; set; }
        public virtual Item Item { get; set; }
    }
}
