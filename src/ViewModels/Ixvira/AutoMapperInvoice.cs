/*
 * Builds an invoice view model from a stored quotation by copying its header fields and turning
 * each quotation item into an invoice item. The two entry points are identical except for the
 * request type they take and the value given to QuotationRef. Nullable header amounts fall back to
 * their type's default, null text becomes an empty string, and Email and Creator come from the
 * request, not the quotation. No database or HTTP work happens here.
 */
using Microsoft.AspNetCore.Http;
using System.Linq;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Both methods dereference quotation and quotation.QuotationItem without checks, so callers
    /// must pass a loaded quotation whose item collection is not null.
    /// </summary>
    public static class AutoMapperInvoice
    {
        /// <summary>
        /// Links the invoice back to its source by setting QuotationRef to quotation.QuotationId.
        /// Date keeps only the calendar day, so a quotation dated 14:30 on a day maps to midnight
        /// of that day. A null Discount becomes 0 and a null Description becomes "". Rate is always
        /// 1.
        /// </summary>
        public static ViewModelMainInvoice CreateQuotationId(LorviVan.Model.Nornevel.Quotation quotation, GenerateQuotationToInvoiceByQuotationId request)
        {
            // Each item keeps its QuotationItemID as QuotationItemRef, which lets the invoice
            // lines be traced to quotation lines. ToList runs the projection once, here, so the
            // returned model holds a fixed list rather than a deferred query over
            // quotation.QuotationItem.
            return new ViewModelMainInvoice
            {
                Number = quotation.Number,
                Tax = quotation.Tax ?? default,
                CustomerPartyRef = quotation.CustomerPartyRef ?? default,
                Addition = quotation.Addition ?? default,
                Date = quotation.Date.Date,
                Description = quotation.Description ?? "",
                Discount = quotation.Discount ?? default,
                Duty = quotation.Duty ?? default,
                CustomerRealName = quotation.CustomerRealName ?? "",
                NetPrice = quotation.NetPrice ?? default,
                FiscalYearsRef = quotation.FiscalYearRef,
                PartyAddressRef = quotation.PartyAddressRef,
                Price = quotation.Price,
                SaleTypeRef = quotation.SaleTypeRef,
                QuotationRef = quotation.QuotationId,
                Rate = 1,
                Email = request.Email,
                Creator = request.Creator,
                InvoiceItem = quotation.QuotationItem.Select(x => new ViewModelInvoiceItem
                {
                    Addition = x.Addition,
                    Description = x.Description,
                    Discount = x.Discount,
                    Duty = x.Duty,
                    Fee = x.Fee,
                    ItemRef = x.ItemRef,
                    NetPrice = x.NetPrice ?? default,
                    Price = x.Price,
                    Quantity = x.Quantity,
                    StockRef = x.StockRef,
                    Tax = x.Tax,
                    QuotationItemRef = x.QuotationItemID,
                }).ToList()
            };
        }
        /// <summary>
        /// Same mapping as CreateQuotationId, except QuotationRef is set to 0 instead of the
        /// quotation's id. Item lines still carry their QuotationItemRef.
        /// </summary>
        public static ViewModelMainInvoice CreateQuotationNumber(LorviVan.Model.Nornevel.Quotation quotation, GenerateQuotationToInvoiceByQuotationNumber request)
        {
            // Header nulls map as in CreateQuotationId: amounts to 0, text to "".
            return new ViewModelMainInvoice
            {
                Number = quotation.Number,
                Tax = quotation.Tax ?? default,
                CustomerPartyRef = quotation.CustomerPartyRef ?? default,
                Addition = quotation.Addition ?? default,
                Date = quotation.Date.Date,
                Description = quotation.Description ?? "",
                Discount = quotation.Discount ?? default,
                Duty = quotation.Duty ?? default,
                CustomerRealName = quotation.CustomerRealName ?? "",
                NetPrice = quotation.NetPrice ?? default,
                FiscalYearsRef = quotation.FiscalYearRef,
                PartyAddressRef = quotation.PartyAddressRef,
                Price = quotation.Price,
                SaleTypeRef = quotation.SaleTypeRef,
                QuotationRef = 0,
                Rate = 1,
                Email = request.Email,
                Creator = request.Creator,
                InvoiceItem = quotation.QuotationItem.Select(x => new ViewModelInvoiceItem
                {
                    Addition = x.Addition,
                    Description = x.Description,
                    Discount = x.Discount,
                    Duty = x.Duty,
                    Fee = x.Fee,
                    ItemRef = x.ItemRef,
                    NetPrice = x.NetPrice ?? default,
                    Price = x.Price,
                    Quantity = x.Quantity,
                    StockRef = x.StockRef,
                    Tax = x.Tax,
                    QuotationItemRef = x.QuotationItemID,
                }).ToList()
            };
        }
    }
}
