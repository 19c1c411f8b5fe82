/*
 * Maps a row of SLS.QuotationItemAdditionFactor for Entity Framework, linking one AdditionFactor
 * to one QuotationItem with a Value and a ValueInBaseCurrency.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.QuotationItemAdditionFactor")]
    public class QuotationItemAdditionFactor
    {
        /// <summary>
        /// The database does not generate this key, so an id must be assigned before insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int QuotationItemAdditionFactorID { get; set; }
        public int QuotationItemRef { get; set; }
        public int AdditionFactorRef { get; set; }
        public decimal Value { get; set; }
        public decimal ValueInBaseCurrency { get; set; }

        public virtual AdditionFactor AdditionFactor { get; set; }
        public virtual QuotationItem QuotationItem { get; set; }
    }
}
