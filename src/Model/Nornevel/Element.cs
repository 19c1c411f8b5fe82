/*
 * Maps rows of the PAY.Element table: required titles, integer code columns, optional flags and
 * numeric factors, audit columns, two Account references and eight child collections. The
 * constructor fills every collection with an empty HashSet, so children can be added to a new
 * instance before it is saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.Element")]
    public class Element
    {
        public Element()
        {
            // Every navigation collection starts empty rather than null, so Add or Count work on a
            // new entity. Setting a collection to null later brings back the null case.
            this.Calculation = new HashSet<Calculation>();
            this.ContractElement = new HashSet<ContractElement>();
            this.ElementItem = new HashSet<ElementItem>();
            // ElementItem and ElementItem1 hold the same type, so an Element can sit at either end
            // of an ElementItem row. Nothing in this class says which foreign key fills which
            // collection.
            this.ElementItem1 = new HashSet<ElementItem>();
            this.MonthlyDataPersonnelElement = new HashSet<MonthlyDataPersonnelElement>();
            this.PiofyAttendanceFactorMapper = new HashSet<PiofyAttendanceFactorMapper>();
            this.PayrollConfigurationElement = new HashSet<PayrollConfigurationElement>();
            this.PersonnelInitiateElement = new HashSet<PersonnelInitiateElement>();
        }

        /// <summary>
        /// The database does not generate this key, so the caller must assign a unique value before
        /// insert. If it is left unset, it stays zero.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ElementId { get; set; }

        [Required]
        [StringLength(255)]
        public string Title { get; set; }

        [Required]
        [StringLength(255)]
        public string Title_En { get; set; }

        public int Class { get; set; }

        public int Type { get; set; }

        public int NormalType { get; set; }

        public int? AccountRef { get; set; }

        public int DlType { get; set; }

        public bool? InsuranceCoverage { get; set; }

        public bool? Taxable { get; set; }

        public bool? UnrelatedToWorkingTime { get; set; }

        public bool? CalculateForMinWorkingTime { get; set; }

        public int? CalculateForMinBase { get; set; }

        public decimal? Coefficient { get; set; }

        public decimal? FixPoint { get; set; }

        public int? DenominatorsType { get; set; }

        public decimal? Denominators { get; set; }

        public bool? SavingRemainder { get; set; }

        public bool? IsActive { get; set; }

        public int DisplayOrder { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int? PaymentAccountRef { get; set; }

        public int? PaymentDlType { get; set; }

        /// <summary>
        /// Account and Account1 sit beside AccountRef and PaymentAccountRef, but no attribute here
        /// pairs a navigation with a key.
        /// </summary>
        public virtual Account Account { get; set; }

        public virtual Account Account1 { get; set; }

        public virtual ICollection<Calculation> Calculation { get; set; }

        public virtual ICollection<ContractElement> ContractElement { get; set; }

        public virtual ICollection<ElementItem> ElementItem { get; set; }

        public virtual ICollection<ElementItem> ElementItem1 { get; set; }

        public virtual ICollection<MonthlyDataPersonnelElement> MonthlyDataPersonnelElement { get; set; }

        public virtual ICollection<PiofyAttendanceFactorMapper> PiofyAttendanceFactorMapper { get; set; }

        public virtual ICollection<PayrollConfigurationElement> PayrollConfigurationElement { get; set; }

        public virtual ICollection<PersonnelInitiateElement> PersonnelInitiateElement { get; set; }
    }
}
