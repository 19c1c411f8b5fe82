/*
 * Maps GNR.MarketingDiskette1396, a header with year, season, type and audit fields that owns
 * MarketingDisketteItem1396 rows. It has none of the Month, PeriodType or FillItemNameByCategory
 * fields of MarketingDiskette.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDiskette1396")]
    public partial class MarketingDiskette1396
    {
        public MarketingDiskette1396()
        {
            this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
        }
        /// <summary>
        /// Key is needed because MarketingDisketteID matches neither Id nor the class name plus Id,
        /// so Entity Framework would not find the key by convention. None keeps key values
        /// application-assigned.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDisketteID { get; set; }
        public int year { get; set; }
        public int Season { get; set; }
        public int Type { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
    }
}
