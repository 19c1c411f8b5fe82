/*
 * Maps PAY.Contract, a contract row separate from the CNT.Contract entity. It ties a Personnel to
 * a work site, job, tax group and branches, with issue, expiry and employment dates and insurance
 * flags. ContractElement children carry per-element values and Calculation rows hang off it; the
 * constructor starts both collections empty. The key needs the Key attribute because the name
 * ContractId does not follow the class-name-plus-Id convention for a class named Contract1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.Contract")]
    public class Contract1
    {
        public Contract1()
        {
            this.Calculation = new HashSet<Calculation>();
            this.ContractElement = new HashSet<ContractElement>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractId { get; set; }

        public int PersonnelRef { get; set; }

        public int WorkSiteRef { get; set; }

        public int? CostCenterRef { get; set; }

        public int JobRef { get; set; }

        public int TaxGroupRef { get; set; }

        public int TaxBranchRef { get; set; }

        public int? InsuranceBranchRef { get; set; }

        public int? SupportingInsuranceBranchRef { get; set; }

        public int ContractType { get; set; }

        public int Number { get; set; }

        public DateTime IssueDate { get; set; }

        public DateTime ExpireDate { get; set; }

        /// <summary>
        /// EndDate is nullable while IssueDate and ExpireDate are required, so a contract can exist
        /// with no end recorded.
        /// </summary>
        public DateTime? EndDate { get; set; }

        public DateTime EmploymentDate { get; set; }

        public int EmploymentType { get; set; }

        public decimal? NonTaxableAmount { get; set; }

        public bool HasInsurance { get; set; }

        public bool HasSupportingInsurance { get; set; }

        public bool HasHardJob { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public bool HasUnemploymentException { get; set; }

        /// <summary>
        /// An int, not a fraction or float, with no range attribute.
        /// </summary>
        public int EmployerInsuranceExceptionPercent { get; set; }

        [StringLength(500)]
        public string SupportingInsuranceName { get; set; }

        public bool HasEmployerInsuranceException { get; set; }

        public int? CostCenterDlRef { get; set; }

        public int? PiofyEmploymentType { get; set; }

        public bool IsEmployer { get; set; }

        public virtual DL DL { get; set; }

        public virtual CostCenter CostCenter { get; set; }

        /// <summary>
        /// Branch, Branch1 and Branch2 are three references to Branch, beside TaxBranchRef,
        /// InsuranceBranchRef and SupportingInsuranceBranchRef; no attribute here states which key
        /// each one follows.
        /// </summary>
        public virtual Branch Branch { get; set; }

        public virtual Branch Branch1 { get; set; }

        public virtual Branch Branch2 { get; set; }

        public virtual ICollection<Calculation> Calculation { get; set; }

        public virtual Job Job { get; set; }

        public virtual Personnel Personnel { get; set; }

        public virtual TaxGroup TaxGroup { get; set; }

        public virtual ICollection<ContractElement> ContractElement { get; set; }
    }
}
