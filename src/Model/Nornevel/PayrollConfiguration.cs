/*
 * Maps a row of PAY.PayrollConfiguration, a record of payroll settings. These cover insurance
 * percentages and caps, leave limits, new-year bonus rules, working-history days, rounding,
 * payslip display flags and many account references. Calendar entries, daily hour-minute rows and
 * configuration elements hang off it as collections, which the constructor starts empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PayrollConfiguration")]
    public class PayrollConfiguration
    {

        public PayrollConfiguration()
        {
            this.DailyHourMinute = new HashSet<DailyHourMinute>();
            this.PayrollCalendar = new HashSet<PayrollCalendar>();
            this.PayrollConfigurationElement = new HashSet<PayrollConfigurationElement>();
        }

        /// <summary>
        /// The database does not generate this id. The blank line after the attribute does not
        /// matter, because the attribute still applies to this property.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]

        public int PayrollConfigurationId { get; set; }
        /// <summary>
        /// Every setting other than the key and the three flags is nullable, so null means not set
        /// and must be told apart from zero. Code that reads a percent or a cap has to handle the
        /// empty case.
        /// </summary>
        public Nullable<decimal> TopDailyInsurance { get; set; }
        public Nullable<decimal> EmployeeInsurancePercent { get; set; }
        public Nullable<decimal> EmployerInsurancePercent { get; set; }
        public Nullable<decimal> UnemploymentInsurancePercent { get; set; }
        public Nullable<decimal> HardWorkInsurance { get; set; }
        public Nullable<int> SocialSecurityAccountRef { get; set; }
        public Nullable<int> UnemploymentAccountRef { get; set; }
        public Nullable<int> PaymentSocialSecurityAccountRef { get; set; }
        public Nullable<decimal> NonTaxableSocialSecurityPercent { get; set; }
        public Nullable<decimal> SupportingInsurancePercent { get; set; }
        public Nullable<int> PaymentInsuranceAccountRef { get; set; }
        /// <summary>
        /// These two hold element keys as plain integers, and the class has no Element navigation
        /// for them.
        /// </summary>
        public Nullable<int> SupportingInsuranceEmployeeElementRef { get; set; }
        public Nullable<int> SupportingInsuranceEmployerElementRef { get; set; }
        public Nullable<int> SupportingInsuranceCostAccountRef { get; set; }
        public Nullable<int> PaymentSupportingInsuranceAccountRef { get; set; }
        /// <summary>
        /// Leave limits and working-history days are whole numbers, while the bonus caps and
        /// factors are decimals.
        /// </summary>
        public Nullable<int> TopMonthlyLeave { get; set; }
        public Nullable<int> TransferYearlyLeave { get; set; }
        public Nullable<int> LeaveCostAccountRef { get; set; }
        public Nullable<int> LeaveSavingAccountRef { get; set; }
        public Nullable<decimal> TopNewYearBonus { get; set; }
        public Nullable<decimal> NewYearBonusBaseFactor { get; set; }
        public Nullable<decimal> NonTaxableNewYearBonus { get; set; }
        public Nullable<bool> NonTaxbleBonusRelatedToWorkTime { get; set; }
        public Nullable<int> NewYearBonuCostAccountRef { get; set; }
        public Nullable<int> WorkingHistoryYearlyDay { get; set; }
        public Nullable<int> WorkingHistorySavingAccountRef { get; set; }
        public Nullable<int> WorkingHistoryCostAccountRef { get; set; }
        public Nullable<int> PaymentRound { get; set; }
        public Nullable<int> PaymentAccountRef { get; set; }
        public Nullable<int> PaymentRoundAccountRef { get; set; }
        public Nullable<int> EmployeesCurrentAccountRef { get; set; }
        /// <summary>
        /// The three flags are non-nullable, so they always have a value, and a new instance starts
        /// with all of them false.
        /// </summary>
        public bool CalculateNegativeTax { get; set; }
        public bool ShowAvailableLeaveInFish { get; set; }
        public Nullable<int> LoanAccountRef { get; set; }
        public bool ShowAvailableLeaveInPayFish { get; set; }

        /// <summary>
        /// Thirteen navigations all target Account, and the numbered names do not show which
        /// AccountRef column each one follows.
        /// </summary>
        public virtual Account Account { get; set; }
        public virtual Account Account1 { get; set; }
        public virtual Account Account2 { get; set; }
        public virtual Account Account3 { get; set; }
        public virtual Account Account4 { get; set; }
        public virtual Account Account5 { get; set; }
        public virtual Account Account6 { get; set; }
        public virtual Account Account7 { get; set; }
        public virtual Account Account8 { get; set; }
        public virtual Account Account9 { get; set; }
        public virtual Account Account10 { get; set; }
        public virtual Account Account11 { get; set; }
        public virtual Account Account12 { get; set; }
        public virtual ICollection<DailyHourMinute> DailyHourMinute { get; set; }
        public virtual ICollection<PayrollCalendar> PayrollCalendar { get; set; }
        public virtual ICollection<PayrollConfigurationElement> PayrollConfigurationElement { get; set; }

    }
}
