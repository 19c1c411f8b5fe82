/*
 * Maps CNT.Contract, the central contract row. It holds dates, costs, percentages and sums, int
 * references such as ProjectRef and ContractorPartyRef, audit columns, and navigations to many
 * child item tables. The constructor fills every collection navigation with an empty HashSet, so
 * code can add children to a new Contract without null checks. The entity also refers to itself:
 * Contract1, Contract11, Contract2 and Contract3 are all typed Contract. No attribute in this
 * class says which of the nullable ContractRef and ParentContractRef columns each of them follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.Contract")]
    public class Contract
    {
        public Contract()
        {
            this.ChangeItem = new HashSet<ChangeItem>();
            this.Contract1 = new HashSet<Contract>();
            this.ContractAgreementItem = new HashSet<ContractAgreementItem>();
            this.ContractCoefficientItem = new HashSet<ContractCoefficientItem>();
            this.ContractCompromiseItem = new HashSet<ContractCompromiseItem>();
            this.ContractEmployerMaterialsItem = new HashSet<ContractEmployerMaterialsItem>();
            this.ContractPreReceiptItem = new HashSet<ContractPreReceiptItem>();
            this.ContractSupportingInsurance = new HashSet<ContractSupportingInsurance>();
            this.ContractWarrantyItem = new HashSet<ContractWarrantyItem>();
            this.ContractWorkshopItem = new HashSet<ContractWorkshopItem>();
            this.CostStatement = new HashSet<CostStatement>();
            this.Guarantee = new HashSet<Guarantee>();
            this.Settlement = new HashSet<Settlement>();
            this.Status = new HashSet<Status>();
            Contract11 = new HashSet<Contract>();
        }

        /// <summary>
        /// Not database-generated: ContractID must be set by the caller before insert and must be
        /// unique.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractID { get; set; }

        public int ProjectRef { get; set; }

        public DateTime Date { get; set; }

        [StringLength(250)]
        public string Title { get; set; }

        [StringLength(250)]
        public string Title_En { get; set; }

        public int ContractorPartyRef { get; set; }

        [StringLength(250)]
        public string Location { get; set; }

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

        /// <summary>
        /// Cost and EstimatedCost are required decimals, as are DepositSum and MaterialSum, whereas
        /// OnAccountSum is nullable.
        /// </summary>
        public decimal Cost { get; set; }

        public int DLRef { get; set; }

        public int ContractTypeRef { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        /// <summary>
        /// A float, unlike the decimal money columns, and with no range attribute, so nothing here
        /// limits it to 0 through 100.
        /// </summary>
        public float AllowedChangePercent { get; set; }

        public bool Established { get; set; }

        public decimal EstimatedCost { get; set; }

        public decimal? OnAccountSum { get; set; }

        public decimal DepositSum { get; set; }

        public decimal MaterialSum { get; set; }

        /// <summary>
        /// Both depreciation percentages are nullable floats, so a contract can leave either one
        /// unset.
        /// </summary>
        public float? OnAccountDepreciationPercent { get; set; }

        public float? DepositDepreciationPercent { get; set; }

        [StringLength(50)]
        public string DocumentNumber { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int FiscalYearRef { get; set; }

        [StringLength(250)]
        public string ContractRowNumber { get; set; }

        /// <summary>
        /// ContractDLType, Type, Nature and ChangeAmountType are plain ints with no enum mapping in
        /// this class, so the attributes give their values no meaning.
        /// </summary>
        public int ContractDLType { get; set; }

        public bool NeedsBillSerial { get; set; }

        public int? TenderRef { get; set; }

        public DateTime? CancelDate { get; set; }

        public int? ContractRef { get; set; }

        public int Type { get; set; }

        /// <summary>
        /// AffectedChange, PrimaryFee, ChangeAmount and ChangeAmountType are all nullable, so a
        /// contract row can carry none of the change figures.
        /// </summary>
        public int? AffectedChange { get; set; }

        public decimal? PrimaryFee { get; set; }

        public decimal? ChangeAmount { get; set; }

        public int? ChangeAmountType { get; set; }

        public int RowNumber { get; set; }

        /// <summary>
        /// The annex fields are optional: the number is limited to 50 characters and the date is
        /// nullable.
        /// </summary>
        [StringLength(50)]
        public string AnnexDocumentNumber { get; set; }

        public DateTime? AnnexDate { get; set; }

        public int? OldChangeID { get; set; }

        public int Nature { get; set; }

        public int? ParentContractRef { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Navigations are virtual, which lets proxy-based lazy loading override them when that is
        /// enabled; single references such as DL are not set by the constructor and stay null until
        /// loaded or assigned.
        /// </summary>
        public virtual DL DL { get; set; }

        public virtual ICollection<ChangeItem> ChangeItem { get; set; }

        public virtual Party Party { get; set; }

        public virtual ICollection<Contract> Contract1 { get; set; }

        public virtual Contract Contract2 { get; set; }

        public virtual ContractType ContractType { get; set; }

        public virtual ICollection<ContractAgreementItem> ContractAgreementItem { get; set; }

        public virtual ICollection<ContractCoefficientItem> ContractCoefficientItem { get; set; }

        public virtual ICollection<ContractCompromiseItem> ContractCompromiseItem { get; set; }

        public virtual ICollection<ContractEmployerMaterialsItem> ContractEmployerMaterialsItem { get; set; }

        public virtual ICollection<ContractPreReceiptItem> ContractPreReceiptItem { get; set; }

        public virtual ICollection<ContractSupportingInsurance> ContractSupportingInsurance { get; set; }

        public virtual ICollection<ContractWarrantyItem> ContractWarrantyItem { get; set; }

        public virtual ICollection<ContractWorkshopItem> ContractWorkshopItem { get; set; }

        public virtual ICollection<CostStatement> CostStatement { get; set; }

        public virtual ICollection<Guarantee> Guarantee { get; set; }

        public virtual ICollection<Settlement> Settlement { get; set; }

        public virtual ICollection<Status> Status { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<Contract> Contract11 { get; set; }

        public virtual Contract Contract3 { get; set; }

        public virtual Project Project { get; set; }

        public virtual Tender Tender { get; set; }
    }
}
