/*
 * Entity for the CNT.StatusCoefficientItem table, tying a price to a Status row and optionally to
 * a coefficient and a contract coefficient item.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.StatusCoefficientItem")]
    public class StatusCoefficientItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int StatusCoefficientItemID { get; set; }
        public int StatusRef { get; set; }
        /// <summary>
        /// Both references are nullable, so an item may point at neither, and the matching
        /// navigation properties then stay null.
        /// </summary>
        public Nullable<int> ContractCoefficientItemRef { get; set; }
        public Nullable<int> CoefficientRef { get; set; }
        public decimal Price { get; set; }

        public virtual Coefficient Coefficient { get; set; }
        public virtual ContractCoefficientItem ContractCoefficientItem { get; set; }
        public virtual Status Status { get; set; }
    }
}
