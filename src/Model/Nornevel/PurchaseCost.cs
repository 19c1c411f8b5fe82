/*
 * Entity for POM.PurchaseCost, a cost record for one purchase invoice within a fiscal year. It
 * owns PurchaseCostItem rows and PurchaseOtherCostItem rows, and both kinds point back through
 * PurchaseCostRef.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.PurchaseCost")]
    public class PurchaseCost
    {
        /// <summary>
        /// Both child collections start empty so items can be added to an unsaved cost.
        /// </summary>
        public PurchaseCost()
        {
            this.PurchaseCostItem = new HashSet<PurchaseCostItem>();
            this.PurchaseOtherCostItem = new HashSet<PurchaseOtherCostItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseCostID { get; set; }

        public int PurchaseInvoiceRef { get; set; }

        public int Number { get; set; }

        public DateTime Date { get; set; }

        public int State { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        /// <summary>
        /// Nullable, so a cost can be saved with no voucher; PurchaseInvoiceRef and FiscalYearRef
        /// are non-nullable ints and so always carry a value.
        /// </summary>
        public Nullable<int> VoucherRef { get; set; }

        public int FiscalYearRef { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual Voucher Voucher { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual PurchaseInvoice PurchaseInvoice { get; set; }

        public virtual ICollection<PurchaseCostItem> PurchaseCostItem { get; set; }

        public virtual ICollection<PurchaseOtherCostItem> PurchaseOtherCostItem { get; set; }
    }
}
