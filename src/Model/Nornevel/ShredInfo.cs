/*
 * Maps a GNR.ShredInfo row that holds the parameters for one Shred. These are its length and
 * count, interest type and rate, penalty rate, rounding digit count, start date and transfer type,
 * plus an optional interest amount, shred amount and finish date.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;
using System;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.ShredInfo")]
    public class ShredInfo
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ShredInfoID { get; set; }
        public int ShredRef { get; set; }
        public int ShredLength { get; set; }
        public int ShredCount { get; set; }
        public int InterestType { get; set; }
        public decimal InterestRate { get; set; }
        public decimal PenaltyRate { get; set; }
        public int RoundDigCount { get; set; }
        public DateTime StartDate { get; set; }
        public int TransferType { get; set; }
        public decimal? InterestAmount { get; set; }
        public decimal? ShredAmount { get; set; }
        public DateTime? FinishDate { get; set; }
        /// <summary>
        /// Length is nullable and is kept apart from the required ShredLength.
        /// </summary>
        public int? Length { get; set; }

        public virtual Shred Shred { get; set; }
    }
}
