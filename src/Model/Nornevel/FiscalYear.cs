/*
 * Represents one fiscal year in the table named "FMK.FiscalYear": a short title in two forms, a
 * start and end date, an integer status, audit fields and a version. Most of the class is 62
 * navigation collections, one for each related entity type, from vouchers and asset transactions
 * to orders, invoices, payments and bank records. The constructor fills each collection with an
 * empty HashSet, so a new FiscalYear can be given related records before it is saved.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.FiscalYear")]
    public class FiscalYear
    {
        /// <summary>
        /// Without these assignments, the collections of a newly created year would be null until
        /// Entity Framework filled them, and adding a child record would throw a
        /// NullReferenceException.
        /// </summary>
        public FiscalYear()
        {
            GLVoucher = new HashSet<GLVoucher>();
            Voucher = new HashSet<Voucher>();
            AcquisitionReceipt = new HashSet<AcquisitionReceipt>();
            AssetTransaction = new HashSet<AssetTransaction>();
            ChangeDepreciationMethod = new HashSet<ChangeDepreciationMethod>();
            Depreciation = new HashSet<Depreciation>();
            Elimination = new HashSet<Elimination>();
            Repair = new HashSet<Repair>();
            Sale = new HashSet<Sale>();
            Salvage = new HashSet<Salvage>();
            Transfer = new HashSet<Transfer>();
            Unuseable = new HashSet<Unuseable>();
            Useable = new HashSet<Useable>();
            Contract = new HashSet<Contract>();
            CostStatement = new HashSet<CostStatement>();
            Guarantee = new HashSet<Guarantee>();
            GuaranteeOperation = new HashSet<GuaranteeOperation>();
            Settlement = new HashSet<Settlement>();
            // The element type Status shares its name with the int Status property, and a class
            // cannot have two members with one name, so this collection is called Status1.
            Status1 = new HashSet<Status>();
            Tender = new HashSet<Tender>();
            DebtCollectionList = new HashSet<DebtCollectionList>();
            HotDistribution = new HashSet<HotDistribution>();
            Order = new HashSet<Order>();
            OrderingFailure = new HashSet<OrderingFailure>();
            OrderingSchedule = new HashSet<OrderingSchedule>();
            ReturnOrder = new HashSet<ReturnOrder>();
            SalesLimit = new HashSet<SalesLimit>();
            BankAccountBalance = new HashSet<BankAccountBalance>();
            BillOfLoading = new HashSet<BillOfLoading>();
            CashBalance = new HashSet<CashBalance>();
            ClosingOperation = new HashSet<ClosingOperation>();
            CommercialOrder = new HashSet<CommercialOrder>();
            CommissionCalculation = new HashSet<CommissionCalculation>();
            CurrencyExchangeRate = new HashSet<CurrencyExchangeRate>();
            CustomsClearance = new HashSet<CustomsClearance>();
            DebitCreditNote = new HashSet<DebitCreditNote>();
            InsurancePolicy = new HashSet<InsurancePolicy>();
            InventoryBalancing = new HashSet<InventoryBalancing>();
            InventoryDelivery = new HashSet<InventoryDelivery>();
            InventoryPricing = new HashSet<InventoryPricing>();
            InventoryPurchaseInvoice = new HashSet<InventoryPurchaseInvoice>();
            InventoryReceipt = new HashSet<InventoryReceipt>();
            Invoice = new HashSet<Invoice>();
            PartyAccountSettlement = new HashSet<PartyAccountSettlement>();
            PartySettlement = new HashSet<PartySettlement>();
            PaymentChequeBanking = new HashSet<PaymentChequeBanking>();
            PaymentHeader = new HashSet<PaymentHeader>();
            Performa = new HashSet<Performa>();
            PosBalance = new HashSet<PosBalance>();
            PosSettlement = new HashSet<PosSettlement>();
            ProducedItemPrice = new HashSet<ProducedItemPrice>();
            ProductOrder = new HashSet<ProductOrder>();
            PurchaseCost = new HashSet<PurchaseCost>();
            PurchaseInvoice = new HashSet<PurchaseInvoice>();
            PurchaseOrder = new HashSet<PurchaseOrder>();
            Quotation = new HashSet<Quotation>();
            ReceiptChequeBanking = new HashSet<ReceiptChequeBanking>();
            ReceiptHeader = new HashSet<ReceiptHeader>();
            Reconciliation = new HashSet<Reconciliation>();
            RefundCheque = new HashSet<RefundCheque>();
            ReturnedInvoice = new HashSet<ReturnedInvoice>();
            BankBill = new HashSet<BankBill>();
        }

        /// <summary>
        /// FiscalYearId is not generated by the database, so the caller must assign a unique id
        /// before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int FiscalYearId { get; set; }

        /// <summary>
        /// Title and Title_En are both required, and each is capped at 10 characters by
        /// StringLength, which also sets the column's maximum length in the model.
        /// </summary>
        [Required]
        [StringLength(10)]
        public string Title { get; set; } = null!;

        [Required]
        [StringLength(10)]
        public string Title_En { get; set; } = null!;

        /// <summary>
        /// StartDate and EndDate are independent values: nothing in this class checks that EndDate
        /// comes after StartDate, or that two years do not overlap.
        /// </summary>
        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Status is a bare int with no enum here, so this class does not restrict which values it
        /// may hold.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Creator and LastModifier are plain integers with no navigation property, so loading the
        /// year does not bring in any related record for them.
        /// </summary>
        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// Version is a plain int with no concurrency attribute on it here.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// This collection and the others are virtual, so Entity Framework lazy-loading proxies can
        /// override them when that feature is enabled. Otherwise a collection holds only what was
        /// explicitly loaded or added.
        /// </summary>
        public virtual ICollection<GLVoucher> GLVoucher { get; set; }

        public virtual ICollection<Voucher> Voucher { get; set; }

        public virtual ICollection<AcquisitionReceipt> AcquisitionReceipt { get; set; }

        public virtual ICollection<AssetTransaction> AssetTransaction { get; set; }

        public virtual ICollection<ChangeDepreciationMethod> ChangeDepreciationMethod { get; set; }

        public virtual ICollection<Depreciation> Depreciation { get; set; }

        public virtual ICollection<Elimination> Elimination { get; set; }

        public virtual ICollection<Repair> Repair { get; set; }

        public virtual ICollection<Sale> Sale { get; set; }

        public virtual ICollection<Salvage> Salvage { get; set; }

        public virtual ICollection<Transfer> Transfer { get; set; }

        public virtual ICollection<Unuseable> Unuseable { get; set; }

        public virtual ICollection<Useable> Useable { get; set; }

        public virtual ICollection<Contract> Contract { get; set; }

        public virtual ICollection<CostStatement> CostStatement { get; set; }

        public virtual ICollection<Guarantee> Guarantee { get; set; }

        public virtual ICollection<GuaranteeOperation> GuaranteeOperation { get; set; }

        public virtual ICollection<Settlement> Settlement { get; set; }

        public virtual ICollection<Status> Status1 { get; set; }

        public virtual ICollection<Tender> Tender { get; set; }

        public virtual ICollection<DebtCollectionList> DebtCollectionList { get; set; }

        public virtual ICollection<HotDistribution> HotDistribution { get; set; }

        /// <summary>
        /// Order is an entity type here, not a keyword. Like most of these collections, the
        /// property takes the name of its element type.
        /// </summary>
        public virtual ICollection<Order> Order { get; set; }

        public virtual ICollection<OrderingFailure> OrderingFailure { get; set; }

        public virtual ICollection<OrderingSchedule> OrderingSchedule { get; set; }

        public virtual ICollection<ReturnOrder> ReturnOrder { get; set; }

        public virtual ICollection<SalesLimit> SalesLimit { get; set; }

        public virtual ICollection<BankAccountBalance> BankAccountBalance { get; set; }

        public virtual ICollection<BillOfLoading> BillOfLoading { get; set; }

        public virtual ICollection<CashBalance> CashBalance { get; set; }

        public virtual ICollection<ClosingOperation> ClosingOperation { get; set; }

        public virtual ICollection<CommercialOrder> CommercialOrder { get; set; }

        public virtual ICollection<CommissionCalculation> CommissionCalculation { get; set; }

        public virtual ICollection<CurrencyExchangeRate> CurrencyExchangeRate { get; set; }

        public virtual ICollection<CustomsClearance> CustomsClearance { get; set; }

        public virtual ICollection<DebitCreditNote> DebitCreditNote { get; set; }

        public virtual ICollection<InsurancePolicy> InsurancePolicy { get; set; }

        public virtual ICollection<InventoryBalancing> InventoryBalancing { get; set; }

        public virtual ICollection<InventoryDelivery> InventoryDelivery { get; set; }

        public virtual ICollection<InventoryPricing> InventoryPricing { get; set; }

        public virtual ICollection<InventoryPurchaseInvoice> InventoryPurchaseInvoice { get; set; }

        public virtual ICollection<InventoryReceipt> InventoryReceipt { get; set; }

        public virtual ICollection<Invoice> Invoice { get; set; }

        public virtual ICollection<PartyAccountSettlement> PartyAccountSettlement { get; set; }

        public virtual ICollection<PartySettlement> PartySettlement { get; set; }

        public virtual ICollection<PaymentChequeBanking> PaymentChequeBanking { get; set; }

        public virtual ICollection<PaymentHeader> PaymentHeader { get; set; }

        public virtual ICollection<Performa> Performa { get; set; }

        public virtual ICollection<PosBalance> PosBalance { get; set; }

        public virtual ICollection<PosSettlement> PosSettlement { get; set; }

        public virtual ICollection<ProducedItemPrice> ProducedItemPrice { get; set; }

        public virtual ICollection<ProductOrder> ProductOrder { get; set; }

        public virtual ICollection<PurchaseCost> PurchaseCost { get; set; }

        public virtual ICollection<PurchaseInvoice> PurchaseInvoice { get; set; }

        public virtual ICollection<PurchaseOrder> PurchaseOrder { get; set; }

        public virtual ICollection<Quotation> Quotation { get; set; }

        public virtual ICollection<ReceiptChequeBanking> ReceiptChequeBanking { get; set; }

        public virtual ICollection<ReceiptHeader> ReceiptHeader { get; set; }

        public virtual ICollection<Reconciliation> Reconciliation { get; set; }

        public virtual ICollection<RefundCheque> RefundCheque { get; set; }

        public virtual ICollection<ReturnedInvoice> ReturnedInvoice { get; set; }

        /// <summary>
        /// BankBill is the last of the 62 collections. A new related type needs both a property
        /// here and an assignment in the constructor, or its collection starts out null.
        /// </summary>
        public virtual ICollection<BankBill> BankBill { get; set; }
    }
}
