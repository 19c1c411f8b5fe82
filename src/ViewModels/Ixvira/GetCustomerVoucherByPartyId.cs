namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// The party whose account vouchers are read.
    /// </summary>
    public class GetCustomerVoucherByPartyId : ViewModelsToken
    {
        public int? PartyId { get; set; }
    }
}
