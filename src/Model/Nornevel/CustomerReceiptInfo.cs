/*
 * Maps DST.CustomerReceiptInfo, a customer's receipt amounts in one currency, split into a total,
 * a POS portion and a draft portion; cheque details are stored as CustomerReceiptInfoCheque rows.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.CustomerReceiptInfo")]
    public class CustomerReceiptInfo
    {
        public CustomerReceiptInfo()
        {
            CustomerReceiptInfoCheque = new HashSet<CustomerReceiptInfoCheque>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CustomerReceiptInfoId { get; set; }

        public int CustomerPartyRef { get; set; }

        /// <summary>
        /// The settlement, debt collection list and cold distribution references are each nullable,
        /// so a record may link to any of them or to none; nothing here requires exactly one.
        /// </summary>
        public int? PartyAccountSettlementRef { get; set; }

        public int? DebtCollectionListRef { get; set; }

        public int? ColdDistributionRef { get; set; }

        public int CurrencyRef { get; set; }

        public decimal ReceiptAmount { get; set; }

        public decimal ReceiptPosAmount { get; set; }

        public decimal ReceiptDraftAmount { get; set; }

        public virtual ColdDistribution ColdDistribution { get; set; }

        public virtual Currency Currency { get; set; }

        public virtual Party Party { get; set; }

        public virtual DebtCollectionList DebtCollectionList { get; set; }

        public virtual PartyAccountSettlement PartyAccountSettlement { get; set; }

        public virtual ICollection<CustomerReceiptInfoCheque> CustomerReceiptInfoCheque { get; set; }
    }
}
