namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// Values of INV.Item.Type: a service (2) is sold without a stock.
    /// </summary>
    public enum ItemType
    {
        Service = 2
    }
}
