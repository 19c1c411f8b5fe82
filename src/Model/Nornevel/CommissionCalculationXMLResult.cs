/*
 * Stores text content for one CommissionCalculation in table SLS.CommissionCalculationXMLResult.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionCalculationXMLResult")]
    public class CommissionCalculationXMLResult
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionCalculationXMLResultID { get; set; }

        public int CommissionCalculationRef { get; set; }

        /// <summary>
        /// Mapped to the ntext column type, so the text has no length cap, unlike the StringLength
        /// fields.
        /// </summary>
        [Column(TypeName = "ntext")]
        public string Content { get; set; }

        public virtual CommissionCalculation CommissionCalculation { get; set; }
    }
}
