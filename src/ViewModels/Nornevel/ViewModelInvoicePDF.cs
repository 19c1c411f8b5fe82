/*
 * Defines the data shapes gathered to print an invoice. ViewModelInvoicePDF carries the invoice
 * header, its line items and a block of company and customer settings.
 * ViewModelsNornevelConfigurationItem holds those settings as named strings. The types hold data
 * only and do no mapping, rounding or calculation of their own.
 */
using LorviVan.Extensions;

namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// One key and value row of company settings, read as pairs before being gathered into a
    /// ViewModelsNornevelConfigurationItem.
    /// </summary>
    public class ViewModelsNornevelConfiguration
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
    /// <summary>
    /// Every field here is a string, so phone numbers, postcodes and registration codes keep
    /// leading zeros and formatting exactly as given. The customer name, address and phone sit
    /// beside the company fields in the same block.
    /// </summary>
    public class ViewModelsNornevelConfigurationItem
    {
        public string CompanyName { get; set; }
        public string CompanyPhone { get; set; }
        public string CompanyEmailAddress { get; set; }
        public string CompanyAddress { get; set; }
        public string CompanyPostCode { get; set; }
        public string CompanyNationalId { get; set; }
        public string CompanyLocationTitle { get; set; }
        public string CompanyEconomicCode { get; set; }
        public string CompanyRegistrationCode { get; set; }
        public string CompanyFax { get; set; }
        public string CompanyName_En { get; set; }
        public string CompanyAddressEnglish { get; set; }
        public string CompanySms { get; set; }
        public string CompanyCellNumber { get; set; }
        public string CompanyLocation { get; set; }
        public string CustomerName { get; set; }
        public string CustomerLastName { get; set; }
        public string CustomerAddress { get; set; }
        public string CustomerPhone { get; set; }
        public string CompanyLocationProvinceTitle { get; set; }
    }
    /// <summary>
    /// Many header fields come in pairs: an amount and its InBaseCurrency twin, or a title and its
    /// _En variant. The type never derives one from the other, so both sides must be filled
    /// together.
    /// </summary>
    public class ViewModelInvoicePDF
    {
        // سرربرگ فاکتور
        public int InvoiceId { get; set; }
        /// <summary>
        /// Nullable references such as CustomerGroupingRef, SaleTypeRef and SignatureRef may be
        /// absent. Non-nullable ones like CustomerPartyRef read as 0 when unset. CustomerPartyDLRef
        /// is held as a string, not an int.
        /// </summary>
        public int CustomerPartyRef { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
        public string CustomerPartyName { get; set; }
        public string CustomerPartyName_En { get; set; }
        public string CustomerPartyDLRef { get; set; }
        public string CustomerPartyDLCode { get; set; }
        /// <summary>
        /// DiscountOnCustomer is nullable and kept apart from the header Discount amount. Nothing
        /// here combines the two.
        /// </summary>
        public decimal? DiscountOnCustomer { get; set; }
        public int? CustomerGroupingRef { get; set; }
        public string CustomerGroupingTitle { get; set; }
        public string CustomerGroupingTitle_En { get; set; }
        public string CustomerGroupingCode { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? SignatureRef { get; set; }
        public string SaleTypeNumber { get; set; }
        public string SaleTypeTitle { get; set; }
        public string SaleTypeTitle_En { get; set; }
        public bool? SaleTypeMarket { get; set; }
        public int? PartyAddressRef { get; set; }
        public string PartyAddress { get; set; }
        public string PartyAddress_En { get; set; }
        /// <summary>
        /// Number is a string, so invoice numbers keep any prefix or padding. Quotation and order
        /// each pair an optional int reference with a separate display number.
        /// </summary>
        public string Number { get; set; }
        public int? QuotationRef { get; set; }
        public string QuotationNumber { get; set; }
        public int? OrderRef { get; set; }
        public string OrderNumber { get; set; }
        public DateTime Date { get; set; }
        public int CurrencyRef { get; set; }
        public string CurrencyTitle { get; set; }
        public string CurrencyTitle_En { get; set; }
        public int DeliveryLocationRef { get; set; }
        public string DeliveryLocationTitle { get; set; }
        public string DeliveryLocationTitle_En { get; set; }
        public bool ShouldControlCustomerCredit { get; set; }
        /// <summary>
        /// The decimal amounts that follow are stored as given with no rounding applied. Nothing in
        /// this type applies CurrencyPrecisionCount to them.
        /// </summary>
        public int CurrencyPrecisionCount { get; set; }
        public int SLRef { get; set; }
        public string SLCode { get; set; }
        public string SLTitle { get; set; }
        public string SLTitle_En { get; set; }
        public int State { get; set; }
        public decimal Price { get; set; }
        public decimal PriceInBaseCurrency { get; set; }
        public decimal Discount { get; set; }
        public decimal DiscountInBaseCurrency { get; set; }
        public decimal Addition { get; set; }
        public decimal AdditionInBaseCurrency { get; set; }
        public decimal Tax { get; set; }
        public decimal TaxInBaseCurrency { get; set; }
        public decimal Duty { get; set; }
        public decimal DutyInBaseCurrency { get; set; }
        /// <summary>
        /// The VatEffective and VatIneffective factors are nullable and sit beside the non-nullable
        /// AdditionFactor. No sum between them is checked here.
        /// </summary>
        public decimal? AdditionFactor_VatEffective { get; set; }
        public decimal? AdditionFactorInBaseCurrency_VatEffective { get; set; }
        public decimal? AdditionFactor_VatIneffective { get; set; }
        public decimal? AdditionFactorInBaseCurrency_VatIneffective { get; set; }
        public decimal AdditionFactor { get; set; }
        public decimal AdditionFactorInBaseCurrency { get; set; }
        /// <summary>
        /// NetPrice is stored, not computed from Price, Discount, Addition, Tax and Duty. It must
        /// already agree with them when filled.
        /// </summary>
        public decimal NetPrice { get; set; }
        public decimal NetPriceInBaseCurrency { get; set; }
        public decimal? Rate { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        /// <summary>
        /// The modifier pair is nullable while Creator and CreationDate are not, so a record never
        /// modified can leave LastModifier and LastModificationDate null.
        /// </summary>
        public int? LastModifier { get; set; }
        public DateTime? LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }
        /// <summary>
        /// VoucherRef, VoucherNumber and VoucherDate are independent properties. Nothing ties the
        /// number or date to VoucherRef being set.
        /// </summary>
        public int? VoucherRef { get; set; }
        public string VoucherNumber { get; set; }
        public DateTime? VoucherDate { get; set; }
        public string CustomerIdentificationCode { get; set; }
        public string CustomerEconomicCode { get; set; }
        public string CustomerPassportNumber { get; set; }
        public string CustomerState { get; set; }
        public string CustomerState_En { get; set; }
        public string CustomerCity { get; set; }
        public string CustomerCity_En { get; set; }
        public string CustomerVillage { get; set; }
        public string CustomerZipCode { get; set; }
        public string CustomerBranchCode { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerFax { get; set; }
        public string CustomerEMail { get; set; }
        public bool? CustomerIsInBlacklist { get; set; }
        public string CreatorName { get; set; }
        public string CreatorName_En { get; set; }
        public string ModifierName { get; set; }
        public string ModifierName_En { get; set; }
        public bool BaseOnInventoryDelivery { get; set; }
        public string CustomerRealName { get; set; }
        public string CustomerRealName_En { get; set; }
        /// <summary>
        /// The three remainder fields are strings, while RemainingAmount and TotalReceivedAmount
        /// are decimals. Only the latter can be used in arithmetic without parsing.
        /// </summary>
        public string BillRemainder { get; set; }
        public string VendorRemainder { get; set; }
        public string CustomerRemainder { get; set; }
        public decimal RemainingAmount { get; set; }
        public decimal TotalReceivedAmount { get; set; }
        public string AreaTitle { get; set; }
        public string AreaTitle_En { get; set; }
        public string PathTitle { get; set; }
        public string PathTitle_En { get; set; }
        /// <summary>
        /// Guid is Guid.Empty when never assigned.
        /// </summary>
        public Guid Guid { get; set; }
        public string Description { get; set; }
        public int? AgreementRef { get; set; }
        public string Agreements { get; set; }
        public DateTime? TaxPayerBillIssueDateTime { get; set; }
        public int? SettlementType { get; set; }
        /// <summary>
        /// Both flags are false unless set.
        /// </summary>
        public bool HasSendedMainBill { get; set; }
        public bool HasManualBill { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// InvoiceItem and ConfigurationItem are null until assigned. Code reading them must handle
        /// a missing list or settings block.
        /// </summary>
        public List<ViewModelInvoiceItems> InvoiceItem { get; set; }
        public ViewModelsNornevelConfigurationItem ConfigurationItem { get; set; }
        /// <summary>
        /// ApplicationMessages comes from the LorviVan.Extensions namespace imported at the top of
        /// this file.
        /// </summary>
        public ApplicationMessages messagea { get; set; }
        /// <summary>
        /// SaleTypes is a free string separate from the SaleTypeRef, SaleTypeNumber and
        /// SaleTypeTitle fields.
        /// </summary>
        public string SaleTypes { get; set; }
        public string CustomerRegistrationCode { get; set; }
    }
}
