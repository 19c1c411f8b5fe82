/*
 * Entity for SLS.Discount, a numbered and titled discount definition. It holds codes for sale
 * volume type, calculation type and calculation basis, an active flag and an optional date range.
 * It can be limited to a sale type, currency or customer grouping. Its bands are DiscountItem
 * rows, and ItemDiscount and ProductPackDiscount rows also refer to it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.Discount")]
public class Discount
{
    public Discount()
    {
        // All three collections start empty, so bands can be added to a new discount without a
        // null check.
        this.DiscountItem = new HashSet<DiscountItem>();
        this.ItemDiscount = new HashSet<ItemDiscount>();
        this.ProductPackDiscount = new HashSet<ProductPackDiscount>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DiscountID { get; set; }

    public int Number { get; set; }

    /// <summary>
    /// The titles are typed string? but marked [Required], so validation still rejects null or
    /// empty titles; both are capped at 250 characters.
    /// </summary>
    [Required]
    [StringLength(250)]

    public string? Title { get; set; }

    [Required]
    [StringLength(250)]

    public string? Title_En { get; set; }

    public int SaleVolumeType { get; set; }

    public int DiscountCalcType { get; set; }

    public bool IsActive { get; set; }

    public int Version { get; set; }

    /// <summary>
    /// Among the entities here with audit fields, only Discount makes them nullable, so it can be
    /// saved with no creator or audit dates.
    /// </summary>
    public int? Creator { get; set; }

    public DateTime? CreationDate { get; set; }

    public int? LastModifier { get; set; }

    public DateTime? LastModificationDate { get; set; }

    /// <summary>
    /// Both dates are nullable, so either end of the validity range can be left unset.
    /// </summary>
    public DateTime? StartDate { get; set; }

    public DateTime? EndDate { get; set; }

    public int? SaleTypeRef { get; set; }

    public int DiscountCalculationBasis { get; set; }

    public int? CurrencyRef { get; set; }

    public int? CustomerGroupingRef { get; set; }

    public virtual Currency? Currency { get; set; }

    public virtual Grouping? Grouping { get; set; }

    public virtual ICollection<DiscountItem> DiscountItem { get; set; }

    public virtual ICollection<ItemDiscount> ItemDiscount { get; set; }

    public virtual ICollection<ProductPackDiscount> ProductPackDiscount { get; set; }

    public virtual SaleType? SaleType { get; set; }
}
