/*
 * Request and response models sharing one base, ViewModelsToken, whose single Token string comes
 * with every type here except ViewModelsTokenGenerate and VmStockByFiscalYears. The types hold
 * data only: they have no constructors, initializers or methods, so reference-typed properties
 * start as null and value-typed ones at their defaults until a caller sets them. Several groups
 * repeat an identical property set in separate classes rather than sharing a base, so a field
 * added to one class of a group does not appear in its siblings. Nesting happens only through list
 * properties, and one class lists instances of itself.
 */
using System;
using System.Collections.Generic;

namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// Base of nearly every model in this file. Subclasses inherit Token, so code that reads Token
    /// through a ViewModelsToken reference works with any of them without knowing the concrete
    /// type.
    /// </summary>
    public class ViewModelsToken
    {
        public string Token { get; set; }
    }
  
    /// <summary>
    /// Credential pair that does not derive from ViewModelsToken, so unlike most models here it has
    /// no Token property.
    /// </summary>
    public class ViewModelsTokenGenerate
    {
        public string? Username { get; set; }
        public string? Password { get; set; }
    }
    public class GetPartyByCode:ViewModelsToken
    {
        public string PartyCode { get; set; }
    }
    /// <summary>
    /// Same single PartyCode property as GetPartyByCode, yet a distinct type, so the two are not
    /// assignable to each other. PartyCode is declared as plain string here while most search
    /// fields in this file are string?, which only changes nullable annotations, not runtime
    /// behaviour.
    /// </summary>
    public class GetPartyPartyPhonePartyAddressByCode: ViewModelsToken
    {
        public string PartyCode { get; set; }
    }
    public class GetPartyPartyPhonePartyAddress : ViewModelsToken
    {
      
        public string? Entites { get; set; }

        public string? Search { get; set; }
    }
    
    /// <summary>
    /// Repeats the Entites and Search pair of GetPartyPartyPhonePartyAddress and adds party
    /// identifiers, but as its own class rather than a subclass, so code typed to one does not
    /// accept the other.
    /// </summary>
    public class ViewModelPartyToken : ViewModelsToken
    {
        public string? Entites { get; set; }

        public string? Search { get; set; }
        public int? PartyRef { get; set; }
        public string PartyPhone { get; set; }
        public string? PartyCode { get; set; }
        public string? PartyIdentificationCode { get; set; }
    }

    public class GetItemQuantityPriceByItemSearch : ViewModelsToken
    {
        public string? Search { get; set; }
    }

    public class GetItemQuantityPriceByItemCode : ViewModelsToken
    {
        public string ItemCode { get; set; }
    }
    /// <summary>
    /// Its list property holds this same type, so an instance can nest further instances to any
    /// depth. Nothing in the class limits that depth or stops an instance from appearing inside its
    /// own list.
    /// </summary>
    public class GetItemQuantityPriceByItemSearchList : ViewModelsToken
    {

        public string? ItemRefs { get; set; }
        public int? ItemRef { get; set; }
        public int? StockRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        /// <summary>
        /// SaleTypeRef is a plain int while its neighbours are int?, so an unset value reads as 0
        /// rather than null and cannot be told apart from an explicit 0. For example, an instance
        /// built with only ItemRef = 5 has ItemRef 5, StockRef null and SaleTypeRef 0.
        /// </summary>
        public int SaleTypeRef { get; set; }
        public int? UnitRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }

        public DateTime? Date { get; set; }
        public string? ItemCode { get; set; }
        public string? Search { get; set; }
        /// <summary>
        /// Each nested element is a full GetItemQuantityPriceByItemSearchList with its own Token,
        /// Search and list, not a lighter item record.
        /// </summary>
        public List<GetItemQuantityPriceByItemSearchList>? ViewModelItemList { get; set; }
    }

    /// <summary>
    /// Declares the same properties as GetItemQuantityPriceByItemSearchList, including the
    /// non-nullable SaleTypeRef, except that its list holds ViewModelItemToken elements instead of
    /// its own type.
    /// </summary>
    public class GetSaleType : ViewModelsToken
    {

        public string? ItemRefs { get; set; }
        public int? ItemRef { get; set; }
        public int? StockRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int SaleTypeRef { get; set; }
        public int? UnitRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }

        public DateTime? Date { get; set; }
        public string? ItemCode { get; set; }
        public string? Search { get; set; }
        public List<ViewModelItemToken>? ViewModelItemList { get; set; }
    }
    /// <summary>
    /// Same property set as GetSaleType, listed in a different order; the two are separate classes
    /// and share nothing beyond ViewModelsToken.
    /// </summary>
    public class GetItemQuantityPriceByItemRef : ViewModelsToken
    {

        public string? ItemRefs { get; set; }
        public int? ItemRef { get; set; }
        public int? StockRef { get; set; }
        public int? FiscalYearsRef { get; set; }
        public int SaleTypeRef { get; set; }
        public int? UnitRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public List<ViewModelItemToken>? ViewModelItemList { get; set; }

        public DateTime? Date { get; set; }
        public string? ItemCode { get; set; }
        public string? Search { get; set; }
        
    }
    
    public class GetLocation : ViewModelsToken
    {
        
        public string? Search { get; set; }
        
        public int? LocationType { get; set; }
    }
    
    /// <summary>
    /// Code and Entity are plain string while the two references are int?, so only the references
    /// carry a nullable annotation.
    /// </summary>
    public class ViewModelGrouping : ViewModelsToken
    {
        public int? GroupingRef { get; set; }
        public int? ParentRef { get; set; }
        public string Code { get; set; }
        public string Entity { get; set; }
    }
    /// <summary>
    /// Fee and Quantity are non-nullable decimals, so an instance built without them reports 0 for
    /// both. The four bool flags likewise read false when unset, while ItemId, Type, UnitRef and
    /// TracingCategoryRef stay null.
    /// </summary>
    public class ViewModeItemQuantityPrice : ViewModelsToken
    {
        public int? ItemId { get; set; }
        public int? Type { get; set; }

        public int? UnitRef { get; set; }
        public bool IsActive { get; set; }
        public bool IsSellable { get; set; }
        public bool CanHaveTracing { get; set; }
        public int? TracingCategoryRef { get; set; }
        public bool IsPricingBasedOnTracing { get; set; }
        public string? Barcode { get; set; }
        public string? Code { get; set; }
        public string? Title { get; set; }
        public decimal Fee { get; set; }
        public decimal Quantity { get; set; }
    }

    /// <summary>
    /// InputQuantity and OutputQuantity are non-nullable and default to 0, while Quantity and the
    /// sale quantities are nullable. Nothing here derives Quantity from the input and output
    /// figures; each is set separately by whoever fills the model.
    /// </summary>
    public class ViewModelItemSummary: ViewModelsToken
    {
        public int? ItemStockSummaryID { get; set; }
        public int? StockRef { get; set; }
        public int? ItemRef { get; set; }
        public int? TracingRef { get; set; }
        public int? Order { get; set; }
        public int? UnitRef { get; set; }
        public decimal InputQuantity { get; set; }
        public decimal OutputQuantity { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SaleQuantity { get; set; }
        public decimal? SaleWithReserveQuantity { get; set; }
        public int? FiscalYearRef { get; set; }
       
    }

    public class ViewModelItemSummaryFiscalYears : ViewModelsToken
    {
        /// <summary>
        /// Despite its name this list holds VmStockByFiscalYears entries, not ViewModelItemSummary
        /// objects, so the elements carry no Token and none of the ItemSummary quantity fields such
        /// as InputQuantity.
        /// </summary>
        public List<VmStockByFiscalYears>? ViewModelItemSummary { get; set; }

        public int? ItemId { get; set; }
        public string? Code { get; set; }
        public bool IsSellable { get; set; }
        public bool IsActive { get; set; }
        public int? DefaultStockRef { get; set; }
    }

    public class ViewModelItemPriceItem : ViewModelsToken
    {
        /// <summary>
        /// Each element is a ViewModelItemPrice, which itself derives from ViewModelsToken, so
        /// every nested price carries a Token of its own besides the outer one.
        /// </summary>
        public List<ViewModelItemPrice>? ViewModelItemPrice { get; set; }

        public int? ItemId { get; set; }
        public string? Code { get; set; }
        public bool IsSellable { get; set; }
        public bool IsActive { get; set; }
    }


    /// <summary>
    /// Has no base class and so no Token, which keeps the per-stock figures in
    /// ViewModelItemSummaryFiscalYears free of token data.
    /// </summary>
    public class VmStockByFiscalYears
    {
        public int? StockRef { get; set; }
        public decimal? Quantity { get; set; }
        public decimal? SaleQuantity { get; set; }
        public decimal? SaleReserveQuantity { get; set; }
    }

    /// <summary>
    /// Fee and AdditionRate are non-nullable and default to 0, while Discount and both margins are
    /// nullable. The two CanChange flags default to false when not set.
    /// </summary>
    public class ViewModelItemPrice : ViewModelsToken
    {
        public int? PriceNoteItemID { get; set; }
        public int? PriceNoteRef { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? ItemRef { get; set; }
        public int? UnitRef { get; set; }
        public decimal Fee { get; set; }
        public int? CurrencyRef { get; set; }
        public decimal? Discount { get; set; }
        public bool CanChangeInvoiceFee { get; set; }
        public bool CanChangeInvoiceDiscount { get; set; }
        public decimal AdditionRate { get; set; }
        public int? TracingRef { get; set; }
        public int? CustomerGroupingRef { get; set; }
        public decimal? LowerMargin { get; set; }
        public decimal? UpperMargin { get; set; }
    }

    /// <summary>
    /// Seven classes in this file, from here through GetQuotationQuotationItemByQuotationRef,
    /// declare this identical set of twelve properties, each directly on ViewModelsToken. Because
    /// they share no common subclass, none can be passed where another is expected, and copying
    /// between them means mapping every property.
    /// </summary>
    public class GetQuotationQuotationItemByCustomerCode :ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        /// <summary>
        /// Closed is an int?, not a bool, so it can be null and can hold values other than 0 and 1.
        /// </summary>
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        /// <summary>
        /// StartDate and EndDate are separate nullable values; nothing in the class requires
        /// StartDate to precede EndDate or both to be set together.
        /// </summary>
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
    public class GetInvoiceInvoiceItemByNumber : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
    public class GetInvoiceInvoiceItemByInvoiceRef : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
    public class GetInvoiceInvoiceItemByInvoiceRefPDF : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
    public class GetQuotationQuotationItemByQuotationRefPDF : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }



    /// <summary>
    /// Same twelve-property set as the request models above, kept as its own type.
    /// </summary>
    public class ViewModeInvoice : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode { get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }
  


    public class GetQuotationQuotationItemByQuotationRef : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? QuotationRef { get; set; }
        public int? CustomerRef { get; set; }
        public string CustomerCode{ get; set; }
        public int? FiscalYearRef { get; set; }
        public int? Closed { get; set; }
        public int? Number { get; set; }
        public int? SaleTypeRef { get; set; }
        public int? Limited { get; set; }
        public int? Skip { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }



    /// <summary>
    /// ViewModePurchaseInvoice, ViewModeReceipt and ViewModeDelivery each carry only nullable
    /// references, so an instance built without them holds nothing but the inherited Token.
    /// </summary>
    public class ViewModePurchaseInvoice : ViewModelsToken
    {
        public int? InvoiceRef { get; set; }
        public int? VendorRef { get; set; }
    }
    public class ViewModeReceipt : ViewModelsToken
    {
        public int? ReceiptRef { get; set; }
        public int? DelivererRef { get; set; }
    }

    public class ViewModeDelivery : ViewModelsToken
    {
        public int? InventoryDeliveryRef { get; set; }
        public int? ReceiverRef { get; set; }
        public int? StockRef { get; set; }
    }

    public class GeneratePartyPhoneByPartyCode: ViewModelsToken
    {
        public string Code { get; set; }
        public string Phone { get; set; }
    }
    /// <summary>
    /// Identifies the party by PartyId, a non-nullable int, so an unset id reads as 0; the by-code
    /// variant above uses a string Code instead.
    /// </summary>
    public class GeneratePartyPhoneByPartyRef : ViewModelsToken
    {
        public int PartyId { get; set; }
        public string Phone { get; set; }
    }

    public class GeneratePartyAddressByPartyCode: ViewModelsToken
    {
        public string Code { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
        /// <summary>
        /// LocationRef is a string here, whereas the two update models and ViewModelMainParty
        /// declare it as int?, so a value moving between these models needs conversion.
        /// </summary>
        public string LocationRef { get; set; }
    }

    /// <summary>
    /// UpdateCleanPartyPartyPhonePartyAddressByCode declares exactly these properties too; the two
    /// are separate types, so a property added to one must be repeated in the other.
    /// </summary>
    public class UpdatePartyPartyPhonePartyAddressByCode: ViewModelsToken
    {
        
        public int? PartyRef { get; set; }
        public int? Type { get; set; }
        public string Code { get; set; }
        public string Phone { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string EconomicCode { get; set; }

        public string IdentificationCode { get; set; }

        public string RegistrationCode { get; set; }

        public int? LocationRef { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
    }
    public class UpdateCleanPartyPartyPhonePartyAddressByCode : ViewModelsToken
    {

        public int? PartyRef { get; set; }
        public int? Type { get; set; }
        public string Code { get; set; }
        public string Phone { get; set; }

        public string Name { get; set; }

        public string LastName { get; set; }

        public string EconomicCode { get; set; }

        public string IdentificationCode { get; set; }

        public string RegistrationCode { get; set; }

        public int? LocationRef { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }
    }

    public class GetPartyAddressByPartyCode : ViewModelsToken
    {
        public string Code { get; set; }
    }
    
    /// <summary>
    /// Flat model that combines party details, one phone, one address and customer, vendor, broker
    /// and employee settings in a single object rather than nested lists.
    /// </summary>
    public class ViewModelMainParty : ViewModelsToken
    {
        public int? PartyId { get; set; }

        public int? PartyRef { get; set; }

        public int? Type { get; set; }

        public int? SubType { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string FullName { get; set; }

        public string LastName { get; set; }

        public string Name_En { get; set; }

        public string LastName_En { get; set; }

        public string EconomicCode { get; set; }

        public string IdentificationCode { get; set; }

        public string RegistrationCode { get; set; }

        public string Phone { get; set; }

        public string Website { get; set; }

        public string Email { get; set; }

        public int? DLRef { get; set; }

        /// <summary>
        /// IsInBlacklist and the other bool flags in this class, including HasCredit, read false
        /// when unset, with no null to mark them as absent.
        /// </summary>
        public bool IsInBlacklist { get; set; }

        public bool IsVendor { get; set; }

        public int? VendorGroupingRef { get; set; }

        public bool IsBroker { get; set; }

        public int? BrokerGroupingRef { get; set; }

        public decimal? CommissionRate { get; set; }

        public decimal? BrokerOpeningBalance { get; set; }

        public int? BrokerOpeningBalanceType { get; set; }

        public bool IsEmployee { get; set; }

        public bool IsCustomer { get; set; }

        public int? SalespersonPartyRef { get; set; }

        public decimal? DiscountRate { get; set; }

        public decimal? MaximumCredit { get; set; }

        public int? CustomerGroupingRef { get; set; }

        public int? CustomerCategoryForTax { get; set; }

        public DateTime? BirthDate { get; set; }

        public DateTime? MarriageDate { get; set; }

        public bool HasCredit { get; set; }

        public int? CreditCheckingType { get; set; }

        public int? Version { get; set; }

        public int? Creator { get; set; }

        /// <summary>
        /// CreationDate and LastModificationDate are non-nullable DateTime, so an unset value is
        /// DateTime.MinValue, while BirthDate and MarriageDate stay null.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public int? LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// Declared as string, not System.Guid, so no format is enforced when it is set.
        /// </summary>
        public string Guid { get; set; }

        public decimal? CustomerRemaining { get; set; }
        public int? LocationRef { get; set; }
        public string Address { get; set; }
        public string ZipCode { get; set; }

        public int? TypeAddress { get; set; }

        /// <summary>
        /// IsMainAddress is an int?, not a bool, so it can be null or hold any integer.
        /// </summary>
        public int? IsMainAddress { get; set; }
    }
   
}
