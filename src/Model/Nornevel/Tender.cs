/*
 * Entity for the CNT.Tender table: a dated, numbered tender with a start and end date, tied to a
 * party, a DL row and a fiscal year, and owning contracts, related purchase invoices and
 * guarantees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.Tender")]
    public class Tender
    {
        /// <summary>
        /// The three child collections start empty, so rows can be attached to a new tender without
        /// null checks.
        /// </summary>
        public Tender()
        {
            this.Contract = new HashSet<Contract>();
            this.ContractRelatedPurchaseInvoice = new HashSet<ContractRelatedPurchaseInvoice>();
            this.Guarantee = new HashSet<Guarantee>();
        }

        /// <summary>
        /// Not generated by the database, so the caller assigns TenderID before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TenderID { get; set; }
        public System.DateTime Date { get; set; }
        public int DocumentNumber { get; set; }
        /// <summary>
        /// Title, Title_En and both descriptions are optional, since none is Required, and each is
        /// capped at 250 characters.
        /// </summary>
        [StringLength(250)]
        public string Title { get; set; }
        [StringLength(250)]
        public string Title_En { get; set; }
        public int TenderPartyRef { get; set; }
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public int DLRef { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }
        /// <summary>
        /// A new instance starts with false, as for any bool, until the caller sets it.
        /// </summary>
        public bool IsActive { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }

        public virtual DL DL { get; set; }
        public virtual ICollection<Contract> Contract { get; set; }
        public virtual ICollection<ContractRelatedPurchaseInvoice> ContractRelatedPurchaseInvoice { get; set; }
        public virtual ICollection<Guarantee> Guarantee { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual Party Party { get; set; }
    }
}
