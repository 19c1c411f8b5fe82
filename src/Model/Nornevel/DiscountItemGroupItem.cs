/*
 * Entity for SLS.DiscountItemGroupItem, placing one item, optionally with a tracing, in a
 * DiscountItemGroup.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.DiscountItemGroupItem")]
public class DiscountItemGroupItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DiscountItemGroupItemID { get; set; }

    public int DiscountItemGroupRef { get; set; }

    public int ItemRef { get; set; }

    public int? TracingRef { get; set; }

    /// <summary>
    /// Non-nullable, so every member row states whether it is a default item; the value is false
    /// unless set.
    /// </summary>
    public bool IsDefaultItem { get; set; }

    public virtual Item Item { get; set; }

    public virtual Tracing? Tracing { get; set; }

    public virtual DiscountItemGroup DiscountItemGroup { get; set; }
}
