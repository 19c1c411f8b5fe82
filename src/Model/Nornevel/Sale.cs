/*
 * Maps an AST.Sale header row: a numbered, dated sale to a party within a fiscal year, with an
 * optional voucher, currency, exchange rate and account, plus bilingual descriptions and audit
 * fields. Its SaleItem rows point back to it through SaleRef. The virtual navigations let Entity
 * Framework load related rows on demand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.Sale")]
    public class Sale
    {
        /// <summary>
        /// Empty sets keep the three child collections non-null on a fresh instance.
        /// </summary>
        public Sale()
        {
            this.SaleItem = new HashSet<SaleItem>();
            this.MarketingDisketteItem1396 = new HashSet<MarketingDisketteItem1396>();
            this.VatItem = new HashSet<VatItem>();
        }

        /// <summary>
        /// The database does not generate SaleID, so the application must assign a unique value
        /// before saving.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SaleID { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public int PartyRef { get; set; }
        public int? VoucherRef { get; set; }
        /// <summary>
        /// The currency and its rate are both nullable, so a sale may carry no foreign-currency
        /// data at all.
        /// </summary>
        public int? CurrencyRef { get; set; }
        public int FiscalYearRef { get; set; }
        public decimal? CurrencyRate { get; set; }
        public int? SLAccountRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }

        public virtual Account Account { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual Currency Currency { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual Party Party { get; set; }
        public virtual ICollection<SaleItem> SaleItem { get; set; }
        public virtual ICollection<MarketingDisketteItem1396> MarketingDisketteItem1396 { get; set; }
        public virtual ICollection<VatItem> VatItem { get; set; }
    }
}
