/*
 * One row of PAY.TaxTableItem: an amount range, a rate and an in-line amount under the TaxTable
 * given by TaxTableRef.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.TaxTableItem")]
    public class TaxTableItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TaxTableItemId { get; set; }
        public decimal FromAmount { get; set; }
        public decimal ToAmount { get; set; }
        public decimal Rate { get; set; }
        public int TaxTableRef { get; set; }
        public decimal InLineAmount { get; set; }
        /// <summary>
        /// Computed by the database: EF reads it back after each save and never writes it, so
        /// values set in code are not stored.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<decimal> PartialAmount { get; set; }

        public virtual TaxTable TaxTable { get; set; }
    }
}
