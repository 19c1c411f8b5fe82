/*
 * Entity for table RPA.ChequeBook describing a cheque book of a bank account through its starting
 * number, count, print format and series, plus a version and audit fields.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.ChequeBook")]
    public class ChequeBook
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ChequeBookId { get; set; }

        public int BankAccountRef { get; set; }

        /// <summary>
        /// Kept as text of up to 30 characters, so leading zeros in the starting number are
        /// preserved.
        /// </summary>
        [StringLength(30)]
        public string beginNumber { get; set; }

        public int Count { get; set; }

        [StringLength(4000)]
        public string PrintFormat { get; set; }

        [StringLength(50)]
        public string Series { get; set; }

        public int Version { get; set; }

        /// <summary>
        /// These audit fields are nullable, unlike the non-nullable ones on the other audited
        /// entities here.
        /// </summary>
        public int? Creator { get; set; }

        public DateTime? CreationDate { get; set; }

        public int? LastModifier { get; set; }

        public DateTime? LastModificationDate { get; set; }

        public virtual BankAccount BankAccount { get; set; }
    }
}
