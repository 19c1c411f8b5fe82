/*
 * Maps CNT.ContractAgreementItem, one price-list line of a CNT contract. It holds descriptive
 * titles and codes, then a fee, quantity and price with matching Prv values. StatusItem rows refer
 * to it, and the constructor starts that collection empty. The key is application-assigned.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractAgreementItem")]
    public class ContractAgreementItem
    {
        public ContractAgreementItem()
        {
            this.StatusItem = new HashSet<StatusItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractAgreementItemID { get; set; }

        public int ContractRef { get; set; }

        [StringLength(250)]
        public string ContractPriceListFieldTitle { get; set; }

        [StringLength(250)]
        public string ContractPriceListChapterTitle { get; set; }

        [StringLength(250)]
        public string ContractPriceListClassTitle { get; set; }

        [StringLength(250)]
        public string OperationalYear { get; set; }

        [StringLength(250)]
        public string OperationCode { get; set; }

        [StringLength(250)]
        public string OperationDescription { get; set; }

        [StringLength(250)]
        public string OperationUnit { get; set; }

        public decimal OperationFee { get; set; }

        public decimal Quantity { get; set; }

        public decimal Price { get; set; }

        /// <summary>
        /// The Prv columns are required decimals beside the current ones, so each line stores two
        /// sets of fee, quantity and price; nothing in this class computes Price from fee and
        /// quantity.
        /// </summary>
        public decimal PrvOperationFee { get; set; }

        public decimal PrvQuantity { get; set; }

        public decimal PrvPrice { get; set; }

        public int? ContractAgreementItemRef { get; set; }

        public virtual Contract Contract { get; set; }

        public virtual ICollection<StatusItem> StatusItem { get; set; }
    }
}
