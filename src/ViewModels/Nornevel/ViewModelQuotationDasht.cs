/*
 * Holds quotation data as plain settable properties: an outer class encloses a header type and a
 * line type, and the header carries its lines as a list. Unlike the invoice view models, several
 * fields start at 1 through property initializers instead of the type default of 0.
 */
using System;
using System.Collections.Generic;

namespace LorviVan.ViewModels.Nornevel
{
    public class ViewModelQuotationDasht
    {
        public class ViewModelQuotation
        {
            public int QuotationID { get; set; }
            public DateTime Date { get; set; }
            public DateTime ExpirationDate { get; set; }
            public int Number { get; set; }
            public int PartyRef { get; set; }
            public int SaleType { get; set; }
            public decimal TotalPrice { get; set; }
            public decimal TotalDiscount { get; set; }
            public decimal TotalTax { get; set; }
            public decimal TotalDuty { get; set; }
            public decimal TotalNetPrice { get; set; }
            public int State { get; set; }
            public int FiscalPeriodRef { get; set; }
            public string Description { get; set; }
            public string PartyRealName { get; set; }
            public string PartyPhone { get; set; }
            public int Creator { get; set; }
            public DateTime CreationDate { get; set; }
            public int LastModifier { get; set; }
            public DateTime LastModificationDate { get; set; }
            public int Version { get; set; }

            public decimal ChangeReduction { get; set; }
            /// <summary>
            /// The initializer makes a new quotation read StockRef 1 rather than 0 until something
            /// assigns another value.
            /// </summary>
            public int StockRef { get; set; } = 1;
            public int? AddressRef { get; set; }
            public bool IsEdited { get; set; }
            public string Guid { get; set; }

            /// <summary>
            /// The list is null until assigned, so callers must create it before adding lines or
            /// iterating.
            /// </summary>
            public List<ViewModelQuotationItem> ViewModelQuotationItem { get; set; }
        }

        public class ViewModelQuotationItem
        {
            public int QuotationItemID { get; set; }
            public int QuotationRef { get; set; }
            public int RowNumber { get; set; }
            public int ItemRef { get; set; }
            /// <summary>
            /// Line Version starts at 1, while the header's Version has no initializer and starts
            /// at 0.
            /// </summary>
            public int Version { get; set; } = 1;
            public string Title { get; set; }
            public string ItemCode { get; set; }
            public string ItemTitle { get; set; }
            public string UnitTitle { get; set; }
            public decimal Quantity { get; set; }
            public decimal? Fee { get; set; }
            public decimal? LastSalePriceToParty { get; set; }
            public decimal? Price { get; set; }
            public decimal? Discount { get; set; }
            public decimal? Tax { get; set; }
            public decimal? Duty { get; set; }
            public decimal? NetPrice { get; set; }
            public string Description { get; set; }
            public int StockRef { get; set; } = 1;
            /// <summary>
            /// These two quantities both start at 1 while Quantity starts at 0. Nothing here keeps
            /// them in step when Quantity is set, so a line given Quantity 5 still reads 1 for
            /// both.
            /// </summary>
            public decimal VoucherItemQuantity { get; set; } = 1;
            public decimal NotInvoicedQuantity { get; set; } = 1;
            public decimal? MainUnitFee { get; set; }
        }
    }
}
