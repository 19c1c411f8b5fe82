/*
 * Entity for SLS.DiscountItem, one band of a Discount running from FromValue to ToValue with an
 * Amount and an optional type. The band can be narrowed to an item, tracing, product pack or
 * discount item group, each of them optional.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.DiscountItem")]
public class DiscountItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DiscountItemID { get; set; }

    public int DiscountRef { get; set; }

    /// <summary>
    /// FromValue and ToValue are non-nullable, so every band has both bounds, and they default to
    /// 0.
    /// </summary>
    public decimal FromValue { get; set; }

    public decimal ToValue { get; set; }

    public int? DiscountType { get; set; }

    public decimal Amount { get; set; }

    public int? ItemRef { get; set; }

    public int? TracingRef { get; set; }

    public int? ProductPackRef { get; set; }

    public int? DiscountItemGroupRef { get; set; }

    public virtual Item? Item { get; set; }

    public virtual Tracing? Tracing { get; set; }

    public virtual Discount Discount { get; set; }

    public virtual DiscountItemGroup? DiscountItemGroup { get; set; }

    public virtual ProductPack? ProductPack { get; set; }
}
