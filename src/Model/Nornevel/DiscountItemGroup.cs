/*
 * Entity for SLS.DiscountItemGroup, a titled set of items whose members are DiscountItemGroupItem
 * rows. DiscountItem bands, order items and invoice items can refer to it, and it carries version
 * and audit fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.DiscountItemGroup")]
public class DiscountItemGroup
{
    public DiscountItemGroup()
    {
        // All four collections start empty, so navigation code never meets null on a new instance.
        this.OrderItem = new HashSet<OrderItem>();
        this.DiscountItem = new HashSet<DiscountItem>();
        this.DiscountItemGroupItem = new HashSet<DiscountItemGroupItem>();
        this.InvoiceItem = new HashSet<InvoiceItem>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DiscountItemGroupID { get; set; }

    /// <summary>
    /// Titles are required and capped at 50 characters, which is shorter than the 250 allowed for
    /// DeliveryLocation and Discount titles.
    /// </summary>
    [Required]
    [StringLength(50)]

    public string Title { get; set; }

    [Required]
    [StringLength(50)]

    public string Title_En { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual ICollection<OrderItem> OrderItem { get; set; }

    public virtual ICollection<DiscountItem> DiscountItem { get; set; }

    public virtual ICollection<DiscountItemGroupItem> DiscountItemGroupItem { get; set; }

    public virtual ICollection<InvoiceItem> InvoiceItem { get; set; }
}
