namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// The DL code of the customer whose account vouchers are read.
    /// </summary>
    public class GetCustomerVoucherByCode : ViewModelsToken
    {
        public string Code { get; set; }
    }
}
