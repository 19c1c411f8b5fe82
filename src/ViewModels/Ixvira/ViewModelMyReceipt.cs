/*
 * Plain string holder for receipt details; Date is text, so no parsing happens here.
 */
namespace LorviVan.ViewModels.Ixvira
{
    public class ViewModelMyReceipt
    {
        public string Number { get; set; }
        public string Date { get; set; }
        public string Url { get; set; }
        public string CompanyName { get; set; }
        public string Phone { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

    }
}
