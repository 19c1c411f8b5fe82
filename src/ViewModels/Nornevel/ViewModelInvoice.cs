using System.Collections.Generic;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// A sales invoice header with its lines: as read for a customer, or as written from a
    /// request, whose customer may be given by DL code and whose user by id or email.
    /// </summary>
    public class ViewModelInvoice
    {
        public int InvoiceId { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerPartyRef { get; set; }
        public string CustomerPartyCode { get; set; }
        public string Code { get; set; }
        public string CustomerRealName { get; set; }
        public int? PartyAddressRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int? CurrencyRef { get; set; }
        public int? Number { get; set; }
        public DateTime? Date { get; set; }
        public int? Creator { get; set; }
        public string Email { get; set; }
        public decimal Price { get; set; }
        public decimal? PriceInBaseCurrency { get; set; }
        public decimal? Discount { get; set; }
        public decimal? DiscountInBaseCurrency { get; set; }
        public decimal? Addition { get; set; }
        public decimal? AdditionInBaseCurrency { get; set; }
        public decimal? Tax { get; set; }
        public decimal? TaxInBaseCurrency { get; set; }
        public decimal? Duty { get; set; }
        public decimal? DutyInBaseCurrency { get; set; }
        public decimal NetPrice { get; set; }
        public decimal? NetPriceInBaseCurrency { get; set; }
        public string Description { get; set; }
        public List<ViewModelInvoiceItems> InvoiceItem { get; set; }
    }
}
