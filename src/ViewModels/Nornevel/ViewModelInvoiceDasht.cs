/*
 * Holds sale-invoice data as plain settable properties with no logic, with a header type and a
 * line type enclosed in one outer class. The header carries a list of line objects, so an invoice
 * and its lines travel as one object graph. Nothing here ties a line's SaleInvoiceRef to its
 * parent or checks the header totals against line values, so any such consistency must come from
 * the code that fills these objects.
 */
using System;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// The outer class has no members of its own and only scopes the two types, so they are written
    /// as ViewModelInvoiceDasht.SaleInvoice and ViewModelInvoiceDasht.SaleInvoiceItem.
    /// </summary>
    public class ViewModelInvoiceDasht
    {
        /// <summary>
        /// Unset properties take the type defaults: 0 for int and decimal, false for bool,
        /// DateTime.MinValue for DateTime, and null for strings and nullable fields.
        /// </summary>
        public class SaleInvoice
        {
            public int SaleInvoiceID { get; set; }
            public DateTime Date { get; set; }
            public int Number { get; set; }
            public int CustomerPartyRef { get; set; }
            public string CustomerPartyCode { get; set; }
            public int PartyRef { get; set; }
            public int StockRef { get; set; }
            public int SaleType { get; set; }
            public decimal TotalPrice { get; set; }
            public decimal TotalDiscount { get; set; }
            public decimal TotalLoyaltyDiscount { get; set; }
            public decimal TotalTax { get; set; }
            public decimal TotalDuty { get; set; }
            public decimal TotalNetPrice { get; set; }
            public decimal ChangeReduction { get; set; }
            public decimal RemainingPrice { get; set; }
            public int State { get; set; }
            public bool IsReturn { get; set; }
            public int FiscalPeriodRef { get; set; }
            /// <summary>
            /// The nullable refs here read null when unset, while non-nullable refs such as
            /// PartyRef read 0, so only the nullable ones can tell "absent" apart from a real
            /// value.
            /// </summary>
            public int? SellerPartyRef { get; set; }
            public decimal SettlementValue { get; set; }
            public bool IsEdited { get; set; }
            public int? OriginalSaleInvoiceRef { get; set; }
            public bool IsSettled { get; set; }
            public bool IsOnConsignment { get; set; }
            public string Description { get; set; }
            public string Email { get; set; }
            public string PartyRealName { get; set; }
            public int? AddressRef { get; set; }
            public string PartyPhone { get; set; }
            public DateTime? SettlementDeadLine { get; set; }
            public int Creator { get; set; }
            public DateTime CreationDate { get; set; }
            public int LastModifier { get; set; }
            public DateTime LastModificationDate { get; set; }
            public int Version { get; set; }
            /// <summary>
            /// Guid is typed as string, not System.Guid, so no format is enforced on it.
            /// </summary>
            public string Guid { get; set; }
            public DateTime? TaxPayerBillIssueDateTime { get; set; }
            public int? VoucherRef { get; set; }
            public int SettlementType { get; set; }
            public int? CostVoucherRef { get; set; }

        /// <summary>
        /// The list is null until something assigns it, so adding to it or iterating it on a fresh
        /// object throws NullReferenceException.
        /// </summary>
        public System.Collections.Generic.List<SaleInvoiceItem> InvoiceItem { get; set; }
    }
    /// <summary>
    /// The line type is nested in the outer class beside SaleInvoice, not inside it, even though
    /// SaleInvoice's list is typed with it.
    /// </summary>
    public class SaleInvoiceItem
        {
            public int SaleInvoiceItemID { get; set; }
            public int SaleInvoiceRef { get; set; }
            public bool IsReturn { get; set; }
            public int? BaseSaleInvoiceItemRef { get; set; }
            public int RowNumber { get; set; }
            public int ItemRef { get; set; }
            /// <summary>
            /// Quantity fields are non-nullable, but the price fields below are decimal?, so sums
            /// over lines must handle null. For example, an unset Discount reads null, not 0.
            /// </summary>
            public decimal Quantity { get; set; }
            public decimal ScaleQuantity { get; set; }
            public decimal? Fee { get; set; }
            public decimal? LastSalePriceToParty { get; set; }
            public decimal? Price { get; set; }
            public decimal? Discount { get; set; }
            public decimal? LoyaltyDiscount { get; set; }
            public decimal? Tax { get; set; }
            public decimal? Duty { get; set; }
            public decimal? NetPrice { get; set; }
            public decimal? PurchasePrice { get; set; }
            public string Description { get; set; }
            public string ShabnamCode { get; set; }
            public string Code { get; set; }
            public int? QuotationItemRef { get; set; }
            public int StockRef { get; set; }
            public int Version { get; set; }
            public int? ItemSubUnitRef { get; set; }
            public decimal VoucherItemQuantity { get; set; }
            public decimal? MainUnitFee { get; set; }
            public string ScaleInvoiceBarcode { get; set; }
            /// <summary>
            /// This is the only long-typed reference on the line; the other references are int or
            /// int?.
            /// </summary>
            public long? ScaleInvoiceHeaderID { get; set; }
            public int? ScaleRef { get; set; }
            public int? DiscountSaleInvoiceItemRef { get; set; }
            public decimal? ItemRemaining { get; set; }
            public int? DeliverDepositInvoiceItemRef { get; set; }
            public int? BaseInvoiceItemRefForTaxPayer { get; set; }
            public decimal? DiscountDefinitionAmount { get; set; }
            public decimal? PercentageDiscount { get; set; }
            public decimal? ReturnItemPurchaseFee { get; set; }
            public decimal? ReturnItemPurchasePrice { get; set; }
            public int? BaseSaleInvoiceNumber { get; set; }
    }

    }
}
