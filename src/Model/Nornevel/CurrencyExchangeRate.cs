/*
 * Maps GNR.CurrencyExchangeRate, one rate for a currency that applies from an effective date,
 * filed under a fiscal year and carrying audit fields.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.CurrencyExchangeRate")]
    public class CurrencyExchangeRate
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CurrencyExchangeRateId { get; set; }

        public int CurrencyRef { get; set; }

        /// <summary>
        /// Non-nullable, so every rate row carries an effective date.
        /// </summary>
        public DateTime EffectiveDate { get; set; }

        /// <summary>
        /// Stored as a decimal, so the rate keeps exact decimal digits rather than binary
        /// fractions.
        /// </summary>
        public decimal ExchangeRate { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int FiscalYearRef { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual Currency Currency { get; set; }
    }
}
