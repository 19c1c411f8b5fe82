using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

/// <summary>
/// Describes one invoice line: item, stock and invoice references, decimal quantity, fee, price,
/// discount, addition, tax, duty and net amounts, plus code and description. Every member is
/// nullable. Unlike its neighbours, it does not derive from ViewModelsToken and has no validation
/// attributes.
/// </summary>
public class ViewModelInvoiceItemForInvoice
{
    public int? ItemRef { get; set; }
    public int? StockRef { get; set; }
    public int? InvoiceRef { get; set; }
    public decimal? Quantity { get; set; }
    public decimal? Fee { get; set; }
    public decimal? Price { get; set; }
    public decimal? CustomerDiscount { get; set; }
    public decimal? CustomerDiscountRate { get; set; }
    public decimal? Discount { get; set; }
    public decimal? Addition { get; set; }
    public decimal? Tax { get; set; }
    public decimal? Duty { get; set; }
    public decimal? NetPrice { get; set; }
    public string? Code { get; set; }
    public string? Description { get; set; }
}
