/*
 * Entity for GNR.DeliveryLocation, a titled place that invoices and quotations refer to, with
 * version and audit fields.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.DeliveryLocation")]
public class DeliveryLocation
{
    public DeliveryLocation()
    {
        // Both collections start empty, so they are never null on a new instance.
        this.Invoice = new HashSet<Invoice>();
        this.Quotation = new HashSet<Quotation>();
    }

    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DeliveryLocationID { get; set; }

    /// <summary>
    /// Title and Title_En are both required and capped at 250 characters, so validation rejects a
    /// location missing either title.
    /// </summary>
    [Required]
    [StringLength(250)]

    public string Title { get; set; }

    [Required]
    [StringLength(250)]

    public string Title_En { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public virtual ICollection<Invoice> Invoice { get; set; }

    public virtual ICollection<Quotation> Quotation { get; set; }
}
