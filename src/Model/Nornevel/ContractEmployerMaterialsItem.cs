/*
 * Maps CNT.ContractEmployerMaterialsItem, a dated line of materials on a contract. It holds the
 * Item, the quantity and secondary quantity, the fee and an optional total, with optional links to
 * a stock, receipt, delivery and tracing record. The Key attribute marks EmployerMaterialsID
 * because that name does not follow the class-name-plus-ID convention.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractEmployerMaterialsItem")]
    public class ContractEmployerMaterialsItem
    {
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EmployerMaterialsID { get; set; }

        public int ContractRef { get; set; }

        public int RowNumber { get; set; }

        public DateTime Date { get; set; }

        public int? StockRef { get; set; }

        public int ItemRef { get; set; }

        public decimal Quantity { get; set; }

        public decimal? SecondaryQuantity { get; set; }

        public decimal Fee { get; set; }

        public int? ReceiptRef { get; set; }

        public int? ReceiptNumber { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public int? TracingRef { get; set; }

        public int? InventoryDeliveryRef { get; set; }

        /// <summary>
        /// Nullable and stored as given; nothing here derives it from Quantity times Fee.
        /// </summary>
        public decimal? TotalPrice { get; set; }

        public virtual Contract Contract { get; set; }

        public virtual InventoryDelivery InventoryDelivery { get; set; }

        public virtual InventoryReceipt InventoryReceipt { get; set; }

        public virtual Item Item { get; set; }

        public virtual Stock Stock { get; set; }

        public virtual Tracing Tracing { get; set; }
    }
}
