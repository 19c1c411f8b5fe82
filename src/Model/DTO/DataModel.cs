/*
 * Plain property classes for DL records, parties with their addresses and phones, and quotations
 * with their line items. They hold no logic, and none of the imported annotation attributes are
 * applied. The classes link to one another only through integer Ref fields, such as
 * DataModelPartyAddress.PartyRef beside DataModelParty.PartyId, and nothing here checks that the
 * referenced row exists. DL, party and quotation repeat one audit set: Version, Creator,
 * CreationDate, LastModifier and LastModificationDate. Whatever code reads or writes them fills
 * that set.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace LorviVan.Model.DTO
{
    public class DataModelDL
    {
        /// <summary>
        /// A non-nullable int, so an instance that was never filled reports 0 here rather than
        /// null.
        /// </summary>
        public int DLId { get; set; }

        public string Code { get; set; }

        public string Title { get; set; }

        public string Title_En { get; set; }

        public int Type { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        /// <summary>
        /// The two dates are non-nullable DateTime, so an unset value is DateTime.MinValue.
        /// DataModelQuotation instead makes LastModificationDate nullable.
        /// </summary>
        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public bool IsActive { get; set; }
    }

    /// <summary>
    /// The role flags IsVendor, IsBroker, IsPurchasingAgent, IsEmployee and IsCustomer are
    /// independent bools, so one party can carry several roles at once. Nothing here checks them
    /// against Type or SubType.
    /// </summary>
    public class DataModelParty
    {

        public int PartyId { get; set; }

        public int Type { get; set; }

        public int SubType { get; set; }

        public string Name { get; set; }

        public string Name_En { get; set; }

        /// <summary>
        /// A plain int, so a party with no DL assigned shows 0 rather than null.
        /// </summary>
        public int DLRef { get; set; }

        public bool IsInBlacklist { get; set; }

        public bool IsVendor { get; set; }

        public bool IsBroker { get; set; }

        public bool IsPurchasingAgent { get; set; }

        public bool IsEmployee { get; set; }

        public bool IsCustomer { get; set; }

        public int CustomerCategoryForTax { get; set; }

        public bool HasCredit { get; set; }

        public int CreditCheckingType { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public bool HasQuantityCredit { get; set; }

        public int QuantityCreditCheckingType { get; set; }

        public string LastName { get; set; }

        public string LastName_En { get; set; }

        public string EconomicCode { get; set; }

        public string IdentificationCode { get; set; }

        public string RegistrationCode { get; set; }

        /// <summary>
        /// These three are nullable, so a row can leave the broker balance type, commission rate or
        /// discount rate unset, which is distinct from a stored 0.
        /// </summary>
        public int? BrokerOpeningBalanceType { get; set; }

        public decimal? CommissionRate { get; set; }

        public decimal? DiscountRate { get; set; }
    }

    /// <summary>
    /// IsMain is an int, not a bool, so the numeric convention for the main address lives outside
    /// this class. VMPartyAddress exposes the same idea as the bool IsMainAddress, and these
    /// classes contain no conversion between the two.
    /// </summary>
    public class DataModelPartyAddress
    {
        public int PartyAddressId { get; set; }

        public int PartyRef { get; set; }

        public int IsMain { get; set; }

        public int Type { get; set; }

        public string Address { get; set; }         

        /// <summary>
        /// Nullable, so an address may have no location; VMPartyAddress.LocationRef is a plain int
        /// and would show such a case as 0.
        /// </summary>
        public int? LocationRef { get; set; }

        public string ZipCode { get; set; }

        public string Adress_En { get; set; }

        public int Version { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// IsMain is an int here as well, while VMPartyPhone carries the bool IsMainPhone.
    /// </summary>
    public class DataModelPartyPhone
    {
        public int PartyPhoneId { get; set; } 
     
        public int PartyRef { get; set; } 

        public int IsMain { get; set; }
      
        public int Type { get; set; } 
       
        public string Phone { get; set; } 

        public int Version { get; set; }
    }

    /// <summary>
    /// Most money values come in pairs: an amount and its InBaseCurrency counterpart. Both halves
    /// are stored as given, and nothing here derives one from the other or from Rate and
    /// CurrencyRef.
    /// </summary>
    public class DataModelQuotation
    {
        public int QuotationId { get; set; }

        public int CustomerPartyRef { get; set; }

        public string CustomerRealName { get; set; }

        public string CustomerRealName_En { get; set; }

        public int SaleTypeRef { get; set; }

        public int? PartyAddressRef { get; set; }

        public int Number { get; set; }

        /// <summary>
        /// Date is required but ExpirationDate is nullable, so a quotation can exist with no
        /// expiry.
        /// </summary>
        public DateTime Date { get; set; }

        public DateTime? ExpirationDate { get; set; }

        public int CurrencyRef { get; set; }

        public int? DeliveryLocationRef { get; set; }

        public decimal Price { get; set; }

        public decimal PriceInBaseCurrency { get; set; }

        /// <summary>
        /// Discount, Addition, Tax and Duty are nullable, so null differs from 0. Price,
        /// NetPriceInBaseCurrency and the AdditionFactor fields are not nullable and default to 0.
        /// </summary>
        public decimal? Discount { get; set; }

        public decimal? DiscountInBaseCurrency { get; set; }

        public decimal? Addition { get; set; }

        public decimal? AdditionInBaseCurrency { get; set; }

        public decimal? Tax { get; set; }

        public decimal? TaxInBaseCurrency { get; set; }

        public decimal? Duty { get; set; }

        public decimal? DutyInBaseCurrency { get; set; }

        /// <summary>
        /// The addition factor is split into VatEffective and VatIneffective parts, each with its
        /// own base-currency copy, giving four separate fields.
        /// </summary>
        public decimal AdditionFactor_VatEffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }

        public decimal AdditionFactor_VatIneffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }

        public decimal NetPriceInBaseCurrency { get; set; }

        public decimal Rate { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime? LastModificationDate { get; set; }

        public bool Closed { get; set; }

        public int? FiscalYearRef { get; set; }
    }

    /// <summary>
    /// QuotationRef carries the owning DataModelQuotation's QuotationId. RowID is a separate int
    /// from the QuotationItemID key.
    /// </summary>
    public class DataModelQuotationItem
    {
        public int QuotationItemID { get; set; }

        public int QuotationRef { get; set; }

        public int RowID { get; set; }

        public int ItemRef { get; set; }

        public int? TracingRef { get; set; }

        public int? StockRef { get; set; }

        public decimal Quantity { get; set; }

        public decimal? SecondaryQuantity { get; set; }


        /// <summary>
        /// Unlike the header, Discount and DiscountInBaseCurrency are non-nullable on an item,
        /// while Addition, Tax and Duty stay nullable.
        /// </summary>
        public decimal Fee { get; set; }

        public decimal Price { get; set; }

        public decimal PriceInBaseCurrency { get; set; }

        public decimal Discount { get; set; }

        public decimal DiscountInBaseCurrency { get; set; }

        /// <summary>
        /// The discount is broken into price-info, aggregate-amount and customer components, each
        /// with rate and amount fields. All are non-nullable decimals that default to 0.
        /// </summary>
        public decimal PriceInfoDiscountRate { get; set; }

        public decimal PriceInfoPriceDiscount { get; set; }

        public decimal PriceInfoPercentDiscount { get; set; }

        public decimal AggregateAmountDiscountRate { get; set; }

        public decimal AggregateAmountPriceDiscount { get; set; }

        public decimal AggregateAmountPercentDiscount { get; set; }

        public decimal CustomerDiscount { get; set; }

        public decimal CustomerDiscountRate { get; set; }

        public decimal? Addition { get; set; }

        public decimal? AdditionInBaseCurrency { get; set; }

        public decimal? Tax { get; set; }

        public decimal? TaxInBaseCurrency { get; set; }

        public decimal? Duty { get; set; }

        public decimal? DutyInBaseCurrency { get; set; }

        public decimal AdditionFactor_VatEffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatEffective { get; set; }

        public decimal AdditionFactor_VatIneffective { get; set; }

        public decimal AdditionFactorInBaseCurrency_VatIneffective { get; set; }

        public decimal NetPriceInBaseCurrency { get; set; }

        public decimal Rate { get; set; }

        public decimal? UsedQuantity { get; set; }

        public string Description { get; set; }

        public bool IsAggregateDiscountInvoiceItem { get; set; }

        public bool IsReadyForProductOrder { get; set; }

        public string Description_En { get; set; }

        /// <summary>
        /// Nullable; when set it holds an id of the same kind as QuotationItemID.
        /// </summary>
        public int? DiscountQuotationItemRef { get; set; }
        /// <summary>
        /// ProductPackRef and ProductPackQuantity are both nullable and independent, and no rule
        /// here requires them to be set together.
        /// </summary>
        public int? ProductPackRef { get; set; }

        public decimal? ProductPackQuantity { get; set; }

    }
}
