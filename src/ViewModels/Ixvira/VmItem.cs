/*
 * Two models derived from ViewModelItemToken, each holding an Item, a PriceNoteItem and an
 * ItemStockSummary. They differ only in the order their members are declared.
 */
using LorviVan.Model.Nornevel;

namespace LorviVan.ViewModels.Ixvira;

public class VmItem : ViewModelItemToken
{
    public Item Item { get; set; }
    public PriceNoteItem PriceNoteItem { get; set; }
    public ItemStockSummary ItemStockSummary { get; set; }
}

public class VmItemPriceQuantity : ViewModelItemToken
{
    public Item Item { get; set; }
    public ItemStockSummary ItemStockSummary { get; set; }
    public PriceNoteItem PriceNoteItem { get; set; }
}
