/*
 * Maps an address row of GNR.PartyAddress for one party, with an optional location and
 * coordinates. It also lists the orders, quotations, invoices, returns, route entries and other
 * records that point at it. It derives from ViewModelsToken and so also carries that type's
 * members. The constructor seeds each of the nine collections with an empty HashSet, so a freshly
 * built address never exposes a null collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Model.Nornevel;

[Table("GNR.PartyAddress")]
public class PartyAddress:ViewModelsToken
{
    public PartyAddress()
    {
        HotDistributionUnexecutedAct = new HashSet<HotDistributionUnexecutedAct>();
        Order = new HashSet<Order>();
        OrderingFailureItem = new HashSet<OrderingFailureItem>();
        OrderingSchedule = new HashSet<OrderingSchedule>();
        PathPartyAddress = new HashSet<PathPartyAddress>();
        ReturnOrder = new HashSet<ReturnOrder>();
        Quotation = new HashSet<Quotation>();
        Invoice = new HashSet<Invoice>();
        ReturnedInvoice = new HashSet<ReturnedInvoice>();
    }

    /// <summary>
    /// The database does not generate this key, so it has to be set before the address is inserted.
    /// </summary>
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartyAddressId { get; set; }

    public int PartyRef { get; set; }

    public int IsMain { get; set; }

    public int Type { get; set; }

    [Required]
    [StringLength(400)]
    public string Address { get; set; }

    public int? LocationRef { get; set; }

    [StringLength(40)]
    public string ZipCode { get; set; }

    /// <summary>
    /// Both address texts are required and capped at 400 characters, so an address with no English
    /// text fails validation.
    /// </summary>
    [Required]
    [StringLength(400)]
    public string Adress_En { get; set; }

    public int Version { get; set; }

    /// <summary>
    /// Coordinates are nullable decimals, so a missing position is null rather than zero.
    /// </summary>
    public decimal? Latitude { get; set; }

    public decimal? Longitude { get; set; }

    [StringLength(250)]
    public string Title { get; set; }

    [StringLength(36)]
    public string Guid { get; set; }

    public virtual ICollection<HotDistributionUnexecutedAct> HotDistributionUnexecutedAct { get; set; }

    public virtual ICollection<Order> Order { get; set; }

    public virtual ICollection<OrderingFailureItem> OrderingFailureItem { get; set; }

    public virtual ICollection<OrderingSchedule> OrderingSchedule { get; set; }

    public virtual ICollection<PathPartyAddress> PathPartyAddress { get; set; }

    public virtual ICollection<ReturnOrder> ReturnOrder { get; set; }

    public virtual Location Location { get; set; }

    public virtual Party Party { get; set; }

    public virtual ICollection<Quotation> Quotation { get; set; }

    public virtual ICollection<Invoice> Invoice { get; set; }

    public virtual ICollection<ReturnedInvoice> ReturnedInvoice { get; set; }
}
