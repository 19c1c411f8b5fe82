/*
 * Maps CNT.ContractCoefficientItem, linking a contract to a Coefficient with a RowNumber and a
 * float Percent; StatusCoefficientItem rows refer to it. The Key attribute is needed because
 * ContractCoefficientID does not match the class name plus Id.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractCoefficientItem")]
    public class ContractCoefficientItem
    {
        public ContractCoefficientItem()
        {
            this.StatusCoefficientItem = new HashSet<StatusCoefficientItem>();
        }

        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractCoefficientID { get; set; }

        public int RowNumber { get; set; }

        public int CoefficientRef { get; set; }

        public int ContractRef { get; set; }

        public float Percent { get; set; }

        public virtual Coefficient Coefficient { get; set; }

        public virtual Contract Contract { get; set; }

        public virtual ICollection<StatusCoefficientItem> StatusCoefficientItem { get; set; }
    }
}
