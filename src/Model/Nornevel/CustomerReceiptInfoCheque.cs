/*
 * Maps DST.CustomerReceiptInfoCheque, one cheque within a customer receipt record, with its
 * amount, bank reference, date, number and account number.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.CustomerReceiptInfoCheque")]
    public class CustomerReceiptInfoCheque
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CustomerReceiptInfoChequeId { get; set; }

        public int CustomerReceiptInfoRef { get; set; }

        public decimal Amount { get; set; }

        public int BankRef { get; set; }

        public DateTime Date { get; set; }

        /// <summary>
        /// Number and AccountNo are strings rather than integers, so leading zeros and non-digit
        /// characters are kept; both are required and capped at 50 characters.
        /// </summary>
        [Required]
        [StringLength(50)]
        public string Number { get; set; }

        [Required]
        [StringLength(50)]
        public string AccountNo { get; set; }

        public virtual CustomerReceiptInfo CustomerReceiptInfo { get; set; }
    }
}
