/*
 * Maps a GNR.MarketingDiskettePartyMapper row that attaches optional tax category values and an
 * optional vendor location to a Party, with audit fields.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.MarketingDiskettePartyMapper")]
    public partial class MarketingDiskettePartyMapper
    {
        /// <summary>
        /// The application supplies this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int MarketingDiskettePartyMapperID { get; set; }
        /// <summary>
        /// PartyRef is required. Every category value and VendorLocationRef is nullable, so a row
        /// may carry any subset of them.
        /// </summary>
        public int PartyRef { get; set; }
        public Nullable<int> CustomerCategoryForTax95 { get; set; }
        public Nullable<int> CustomerCategoryForTax96 { get; set; }
        public Nullable<int> VendorCategoryForTax96 { get; set; }
        public Nullable<int> VendorLocationRef { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Location Location { get; set; }
        public virtual Party Party { get; set; }
    }
}
