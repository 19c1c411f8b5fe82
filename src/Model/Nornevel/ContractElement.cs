/*
 * Maps PAY.ContractElement, one decimal Value for an Element on a contract; Contract1 navigates to
 * the PAY.Contract entity, not CNT.Contract.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.ContractElement")]
    public class ContractElement
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractElementId { get; set; }

        public int ContractRef { get; set; }

        public int ElementRef { get; set; }

        public decimal Value { get; set; }

        public virtual Contract1 Contract1 { get; set; }

        public virtual Element Element { get; set; }
    }
}
