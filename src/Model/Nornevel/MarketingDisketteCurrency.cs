/*
 * Maps GNR.MarketingDisketteCurrency, a required code and title with audit fields, plus the mapper
 * rows that tie currencies to it.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDisketteCurrency")]
    public partial class MarketingDisketteCurrency
    {
        public MarketingDisketteCurrency()
        {
            // Starts empty so mapper rows can be attached before the entity is saved.
            this.MarketingDisketteCurrencyMapper = new HashSet<MarketingDisketteCurrencyMapper>();
        }
        /// <summary>
        /// The application assigns this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDisketteCurrencyID { get; set; }
        [Required]
        [StringLength(250)]
        public string Code { get; set; }
        /// <summary>
        /// Queries must use Ttile as it stands. Both it and Code are required, so validation
        /// rejects null or empty strings.
        /// </summary>
        [Required]
        [StringLength(500)]
        public string Ttile { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual ICollection<MarketingDisketteCurrencyMapper> MarketingDisketteCurrencyMapper { get; set; }
    }
}
