/*
 * Maps a GNR.MarketingDiskette header row, described by integer year, season, month, type and
 * period type, which owns MarketingDisketteItem rows.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDiskette")]
    public partial class MarketingDiskette
    {
        public MarketingDiskette()
        {
            // An empty set lets items be added to a new diskette before it is saved.
            this.MarketingDisketteItem = new HashSet<MarketingDisketteItem>();
        }
        /// <summary>
        /// The application must assign this key, because the database does not generate it.
        /// </summary>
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
        public int Month { get; set; }
        public int PeriodType { get; set; }
        /// <summary>
        /// As a plain bool column it is always true or false and never unset.
        /// </summary>
        public bool FillItemNameByCategory { get; set; }
    
        public virtual ICollection<MarketingDisketteItem> MarketingDisketteItem { get; set; }
    }
}
