/*
 * Entity Framework entity for an addition factor. It holds a bilingual title, a sale-volume type
 * and basis, an active flag, its VAT effect and an optional date window, sale type, currency and
 * customer grouping. Its ranged rows are the AdditionFactorItem collection. The other collections
 * reach the order, return order, invoice, returned invoice, quotation and item link rows that
 * reference it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.AdditionFactor")]
public class AdditionFactor
{
    /// <summary>
    /// The key is not database-generated, so the ID must be assigned before insert.
    /// </summary>
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AdditionFactorID { get; set; }

    public int Number { get; set; }

    /// <summary>
    /// Title is required and capped at 250 characters, as is Title_En, so EF validation rejects
    /// null for either.
    /// </summary>
    [Required]
    [StringLength(250)]
    public string Title { get; set; }

    [Required]
    [StringLength(250)]
    public string Title_En { get; set; }

    public int SaleVolumeType { get; set; }

    public int Basis { get; set; }

    public bool IsActive { get; set; }

    public bool IsEffectiveOnVat { get; set; }

    /// <summary>
    /// Both bounds are nullable, so either end of the window can be left unset.
    /// </summary>
    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    /// <summary>
    /// These references are nullable, unlike SLRef, which each row must carry.
    /// </summary>
    public int? SaleTypeRef { get; set; }

    public int? CurrencyRef { get; set; }

    public int? CustomerGroupingRef { get; set; }

    public int SLRef { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual Account Account { get; set; }

    /// <summary>
    /// The collection navigations start as empty HashSets, so a newly constructed instance needs no
    /// null check before Add.
    /// </summary>
    public virtual ICollection<OrderItemAdditionFactor> OrderItemAdditionFactor { get; set; } = new HashSet<OrderItemAdditionFactor>();

    public virtual ICollection<ReturnOrderItemAdditionFactor> ReturnOrderItemAdditionFactor { get; set; } = new HashSet<ReturnOrderItemAdditionFactor>();

    public virtual Currency Currency { get; set; }

    public virtual Grouping Grouping { get; set; }

    public virtual ICollection<AdditionFactorItem> AdditionFactorItem { get; set; } = new HashSet<AdditionFactorItem>();

    public virtual ICollection<InvoiceItemAdditionFactor> InvoiceItemAdditionFactor { get; set; } = new HashSet<InvoiceItemAdditionFactor>();

    public virtual ICollection<ItemAdditionFactor> ItemAdditionFactor { get; set; } = new HashSet<ItemAdditionFactor>();

    public virtual ICollection<QuotationItemAdditionFactor> QuotationItemAdditionFactor { get; set; } = new HashSet<QuotationItemAdditionFactor>();

    public virtual ICollection<ReturnedInvoiceItemAdditionFactor> ReturnedInvoiceItemAdditionFactor { get; set; } = new HashSet<ReturnedInvoiceItemAdditionFactor>();

    public virtual SaleType SaleType { get; set; }
}
