/*
 * Entity for POM.PurchaseOrder: an order header tied to a Performa through PerformaRef, to a
 * currency with its rate, and to a fiscal year. It keeps nullable totals with base-currency pairs,
 * an active flag and an int state. It owns the order items and commercial orders that point back
 * to it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Newtonsoft.Json;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.PurchaseOrder")]
    public class PurchaseOrder
    {
        /// <summary>
        /// Collections begin as empty sets so items and commercial orders can be attached to an
        /// unsaved order.
        /// </summary>
        public PurchaseOrder()
        {
            this.CommercialOrder = new HashSet<CommercialOrder>();
            this.PurchaseOrderItem = new HashSet<PurchaseOrderItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PurchaseOrderID { get; set; }

        /// <summary>
        /// As on the invoice, two int DL references sit beside the navigations DL and DL1, with no
        /// attribute tying each navigation to its column.
        /// </summary>
        public int VendorDLRef { get; set; }

        public int PerformaRef { get; set; }

        public int DLRef { get; set; }

        public DateTime Date { get; set; }

        public int CurrencyRef { get; set; }

        public decimal CurrencyRate { get; set; }

        public Nullable<decimal> TotalPrice { get; set; }

        public Nullable<decimal> TotalPriceInBaseCurrency { get; set; }

        public Nullable<decimal> TotalNetPrice { get; set; }

        public Nullable<decimal> TotalNetPriceInBaseCurrency { get; set; }

        public Nullable<decimal> TotalDiscount { get; set; }

        public Nullable<decimal> TotalDiscountInBaseCurrency { get; set; }

        public Nullable<decimal> TotalAddition { get; set; }

        public Nullable<decimal> TotalAdditionInBaseCurrency { get; set; }

        public bool IsActive { get; set; }

        public int State { get; set; }

        /// <summary>
        /// Capped at 250 characters here, against 4000 on the invoice and cost headers.
        /// </summary>
        [StringLength(250)]
        public string Description { get; set; }

        public int FiscalYearRef { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual DL DL { get; set; }

        public virtual DL DL1 { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual ICollection<CommercialOrder> CommercialOrder { get; set; }

        public virtual Performa Performa { get; set; }

        public virtual ICollection<PurchaseOrderItem> PurchaseOrderItem { get; set; }
    }
}
