/*
 * Maps a GNR.Location row: titles, codes, a required type string, tax-related codes, and
 * navigation collections to the many entity types that refer to a location. The constructor gives
 * each collection an empty set, so related rows can be attached to a new Location at once. Creator
 * and the audit dates are nullable here, so a row may lack them.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GNR.Location")]
    public partial class Location
    {
        public Location()
        {
            this.BankBranch = new HashSet<BankBranch>();
            this.BillOfLoading = new HashSet<BillOfLoading>();
            // BillOfLoading and BillOfLoading1 hold the same type, so they belong to two separate
            // relationships. Add a bill of loading to the collection whose relationship you mean.
            this.BillOfLoading1 = new HashSet<BillOfLoading>();
            this.CommercialOrder = new HashSet<CommercialOrder>();
            this.CustomsClearance = new HashSet<CustomsClearance>();
            this.InsurancePolicy = new HashSet<InsurancePolicy>();
            // This pairs with InsurancePolicy in the same way: a second, separate relationship to
            // the same type.
            this.InsurancePolicy1 = new HashSet<InsurancePolicy>();
            this.Location1 = new HashSet<Location>();
            this.MarketingDiskettePartyMapper = new HashSet<MarketingDiskettePartyMapper>();
            this.PartyAddress = new HashSet<PartyAddress>();
            this.Personnel = new HashSet<Personnel>();
            this.ReceiptCheque = new HashSet<ReceiptCheque>();
        }
        /// <summary>
        /// LocationId is assigned by the application, not generated by the database.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int LocationId { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        [StringLength(250)]
        public string Title_En { get; set; }
        [StringLength(50)]
        public string Code { get; set; }
        /// <summary>
        /// Parent is nullable, so a location can exist without a parent value.
        /// </summary>
        public Nullable<int> Parent { get; set; }
        /// <summary>
        /// Type is required and capped at ten characters. DataAnnotations validation also rejects
        /// an empty string here, because Required disallows empty strings by default.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string Type { get; set; }
        public int Version { get; set; }
        public Nullable<int> Creator { get; set; }
        public Nullable<System.DateTime> CreationDate { get; set; }
        public Nullable<int> LastModifier { get; set; }
        public Nullable<System.DateTime> LastModificationDate { get; set; }
        [StringLength(50)]
        public string MinistryofFinanceCode { get; set; }
        [StringLength(50)]
        public string TaxFileCode { get; set; }
    
        public virtual ICollection<BankBranch> BankBranch { get; set; }
        public virtual ICollection<BillOfLoading> BillOfLoading { get; set; }
        public virtual ICollection<BillOfLoading> BillOfLoading1 { get; set; }
        public virtual ICollection<CommercialOrder> CommercialOrder { get; set; }
        public virtual ICollection<CustomsClearance> CustomsClearance { get; set; }
        public virtual ICollection<InsurancePolicy> InsurancePolicy { get; set; }
        public virtual ICollection<InsurancePolicy> InsurancePolicy1 { get; set; }
        /// <summary>
        /// Location1 is a collection of Location and Location2 is a single Location, so this type
        /// relates to itself within GNR.Location.
        /// </summary>
        public virtual ICollection<Location> Location1 { get; set; }
        public virtual Location Location2 { get; set; }
        public virtual ICollection<MarketingDiskettePartyMapper> MarketingDiskettePartyMapper { get; set; }
        public virtual ICollection<PartyAddress> PartyAddress { get; set; }
        public virtual ICollection<Personnel> Personnel { get; set; }
        public virtual ICollection<ReceiptCheque> ReceiptCheque { get; set; }
    }
}
