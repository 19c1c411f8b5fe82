/*
 * Carries a quotation header, its base-currency amounts and rate, and its lines; every reference
 * and amount except Date is nullable, so a request may leave any of them out.
 */
using System.Collections.Generic;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A quotation header with its lines, as the quotation-creating methods take it.
    /// </summary>
    public class ViewModelMainQuotation : ViewModelsToken
    {
        public int? QuotationId { get; set; }
        public int? CustomerPartyRef { get; set; }
        /// <summary>
        /// The customer can come as CustomerPartyRef or as this text code; the type requires
        /// neither.
        /// </summary>
        public string CustomerPartyCode { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? CurrencyRef { get; set; }
        public int? Number { get; set; }
        /// <summary>
        /// Unlike the other fields, Date defaults to DateTime.MinValue when left out.
        /// </summary>
        public DateTime Date { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public decimal? Price { get; set; }
        public decimal? PriceInBaseCurrency { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DiscountInBaseCurrency { get; set; }
        public decimal? Addition { get; set; }
        public decimal? AdditionInBaseCurrency { get; set; }
        public decimal? Tax { get; set; }
        public decimal? TaxInBaseCurrency { get; set; }
        /// <summary>
        /// Duty is the only header amount here without an InBaseCurrency partner.
        /// </summary>
        public decimal? Duty { get; set; }
        public decimal? NetPrice { get; set; }
        public decimal? NetPriceInBaseCurrency { get; set; }
        public decimal? Rate { get; set; }
        public string Description { get; set; }
        public List<ViewModelMainQuotationItem> QuotationItem { get; set; }
    }
}
