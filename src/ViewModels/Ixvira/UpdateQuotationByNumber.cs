/*
 * Carries a whole quotation update: the customer by id or code, the user by id or email, the
 * header amounts and the lines.
 */
using System.Collections.Generic;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// New header, note and lines for the quotation with this Number.
    /// </summary>
    public class UpdateQuotationByNumber : ViewModelsToken
    {
        public int? QuotationId { get; set; }
        public int? CustomerPartyRef { get; set; }
        public string CustomerPartyCode { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Number { get; set; }
        /// <summary>
        /// Date is not nullable, so a request that leaves it out arrives as DateTime.MinValue
        /// rather than null.
        /// </summary>
        public DateTime Date { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public decimal? Price { get; set; }
        public decimal? Discount { get; set; }
        public decimal? Addition { get; set; }
        public decimal? Tax { get; set; }
        public decimal? Duty { get; set; }
        public decimal? NetPrice { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Lines use the same item type as the quotation-creating requests.
        /// </summary>
        public List<ViewModelMainQuotationItem> QuotationItem { get; set; }
    }
}
