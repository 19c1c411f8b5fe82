/*
 * Maps an AST.Salvage header: a numbered, dated record within a fiscal year, with an optional
 * voucher, an optional loss account, bilingual descriptions and audit fields. Its SalvageItem rows
 * list the assets involved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.Salvage")]
    public class Salvage
    {
        public Salvage()
        {
            this.SalvageItem = new HashSet<SalvageItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SalvageID { get; set; }
        public int Number { get; set; }
        public DateTime Date { get; set; }
        public int? VoucherRef { get; set; }
        public int FiscalYearRef { get; set; }
        public int? LossSLRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        /// <summary>
        /// CreationDate is stored in a date column, so its time of day is dropped on save, while
        /// LastModificationDate uses the default mapping and keeps the time.
        /// </summary>
        [Column(TypeName = "date")]
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }

        public virtual Account Account { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<SalvageItem> SalvageItem { get; set; }
    }
}
