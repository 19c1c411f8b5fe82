/*
 * Maps a GNR.MarketingDisketteCurrencyMapper row that pairs a Currency with a
 * MarketingDisketteCurrency, with audit fields.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDisketteCurrencyMapper")]
    public partial class MarketingDisketteCurrencyMapper
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDisketteCurrencyMapperID { get; set; }
        /// <summary>
        /// CurrencyRef is required while MarketingDisketteCurrencyRef is nullable. A mapper row can
        /// therefore name a currency without belonging to any MarketingDisketteCurrency.
        /// </summary>
        public int CurrencyRef { get; set; }
        public Nullable<int> MarketingDisketteCurrencyRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Currency Currency { get; set; }
        public virtual MarketingDisketteCurrency MarketingDisketteCurrency { get; set; }
    }
}
