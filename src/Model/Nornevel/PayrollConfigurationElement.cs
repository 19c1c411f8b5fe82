/*
 * Maps a row of PAY.PayrollConfigurationElement, which links one element to a payroll
 * configuration with an integer type and an optional coefficient.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PayrollConfigurationElement")]
    public class PayrollConfigurationElement
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PayrollConfigurationElementId { get; set; }
        public int ElementRef { get; set; }
        /// <summary>
        /// Coefficient is nullable, so an element row may carry no factor at all, which is distinct
        /// from a factor of zero.
        /// </summary>
        public Nullable<decimal> Coefficient { get; set; }
        public int Type { get; set; }
        public int PayrollConfigurationRef { get; set; }

        public virtual Element Element { get; set; }
        public virtual PayrollConfiguration PayrollConfiguration { get; set; }

    }
}
