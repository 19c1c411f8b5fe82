/*
 * Describes an inventory delivery from a stock in INV.InventoryDelivery. It records a return flag,
 * an int type, an optional receiver and destination stock, a number and date, an optional total
 * price and accounting voucher, and the creating form. Hot distributions reach it two ways:
 * directly through the HotDistribution collection, and through HotDistributionInventoryDelivery
 * link rows that can also carry a returned invoice. Balancings, receipts, employer material items
 * and delivery items hang off it too, and the constructor starts all six collections empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("INV.InventoryDelivery")]
    public class InventoryDelivery
    {
        public InventoryDelivery()
        {
            this.ContractEmployerMaterialsItem = new HashSet<ContractEmployerMaterialsItem>();
            this.HotDistribution = new HashSet<HotDistribution>();
            this.HotDistributionInventoryDelivery = new HashSet<HotDistributionInventoryDelivery>();
            this.InventoryBalancing = new HashSet<InventoryBalancing>();
            this.InventoryDeliveryItem = new HashSet<InventoryDeliveryItem>();
            this.InventoryReceipt = new HashSet<InventoryReceipt>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InventoryDeliveryID { get; set; }
        /// <summary>
        /// IsReturn is false on a new delivery unless the caller sets it.
        /// </summary>
        public bool IsReturn { get; set; }
        public int Type { get; set; }
        public int StockRef { get; set; }
        public Nullable<int> ReceiverDLRef { get; set; }
        public int Number { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// TotalPrice may be null; this class does not sum the InventoryDeliveryItem rows into it.
        /// </summary>
        public Nullable<decimal> TotalPrice { get; set; }
        public Nullable<int> AccountingVoucherRef { get; set; }
        public int FiscalYearRef { get; set; }
        /// <summary>
        /// DestinationStockRef is nullable while StockRef is required. The two Stock navigations,
        /// Stock and Stock1, sit beside these refs, but their names do not say which is which.
        /// </summary>
        public Nullable<int> DestinationStockRef { get; set; }
        /// <summary>
        /// CreatorForm is an int set by whoever creates the row; nothing here limits its values.
        /// </summary>
        public int CreatorForm { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
    
        public virtual DL DL { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<ContractEmployerMaterialsItem> ContractEmployerMaterialsItem { get; set; }
        public virtual ICollection<HotDistribution> HotDistribution { get; set; }
        public virtual ICollection<HotDistributionInventoryDelivery> HotDistributionInventoryDelivery { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<InventoryBalancing> InventoryBalancing { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual Stock Stock1 { get; set; }
        public virtual ICollection<InventoryDeliveryItem> InventoryDeliveryItem { get; set; }
        public virtual ICollection<InventoryReceipt> InventoryReceipt { get; set; }
    }
}
