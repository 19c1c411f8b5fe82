/*
 * Records an inventory balancing for one stock and fiscal year. It holds an operator, optional SL
 * and DL refs for redundancy and shortage, a date, a minimum item quantity, and optional links to
 * an inventory receipt and delivery. Its lines live in the InventoryBalancingItem collection,
 * which the constructor starts empty. The class declares two Account and three DL navigations
 * against two SL refs and three DL refs, and the suffixes on Account1, DL1 and DL2 do not say
 * which ref each follows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("INV.InventoryBalancing")]
    public class InventoryBalancing
    {
        public InventoryBalancing()
        {
            this.InventoryBalancingItem = new HashSet<InventoryBalancingItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InventoryBalancingId { get; set; }
        public int Number { get; set; }
        public int State { get; set; }
        public int StockRef { get; set; }
        public int OperatorDLRef { get; set; }
        /// <summary>
        /// Each of these four refs is nullable on its own, so an SL ref can be set while its DL ref
        /// stays null, or the reverse.
        /// </summary>
        public Nullable<int> RedundancySLRef { get; set; }
        public Nullable<int> RedundancyDLRef { get; set; }
        public Nullable<int> ShortageSLRef { get; set; }
        public Nullable<int> ShortageDLRef { get; set; }
        public System.DateTime Date { get; set; }
        public int FiscalYearRef { get; set; }
        [StringLength(255)]
        public string Description { get; set; }
        [StringLength(255)]
        public string Description_En { get; set; }
        /// <summary>
        /// Both are nullable, so a balancing can exist with no receipt or delivery linked.
        /// </summary>
        public Nullable<int> InventoryReceiptRef { get; set; }
        public Nullable<int> InventoryDeliveryRef { get; set; }
        /// <summary>
        /// A required decimal, so it is 0 unless set; the class applies no range check.
        /// </summary>
        public decimal ItemMinQuantity { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual Account Account1 { get; set; }
        public virtual DL DL { get; set; }
        public virtual DL DL1 { get; set; }
        public virtual DL DL2 { get; set; }
        public virtual FiscalYear FiscalYear { get; set; }
        public virtual InventoryDelivery InventoryDelivery { get; set; }
        public virtual InventoryReceipt InventoryReceipt { get; set; }
        public virtual Stock Stock { get; set; }
        public virtual ICollection<InventoryBalancingItem> InventoryBalancingItem { get; set; }
    }
}
