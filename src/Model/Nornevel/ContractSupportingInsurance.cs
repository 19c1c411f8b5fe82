/*
 * Maps CNT.ContractSupportingInsurance, an insurance branch line of a contract with a numeric
 * BranchCode and a workshop code. BranchTitle, BranchTitle_En and WorkshopCode are required and at
 * most 50 characters each, so a row fails validation without them. Both descriptions are optional.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractSupportingInsurance")]
    public class ContractSupportingInsurance
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractSupportingInsuranceID { get; set; }

        public int ContractRef { get; set; }

        public int RowNumber { get; set; }

        public int BranchCode { get; set; }

        [Required]
        [StringLength(50)]
        public string BranchTitle { get; set; }

        [Required]
        [StringLength(50)]
        public string BranchTitle_En { get; set; }

        [Required]
        [StringLength(50)]
        public string WorkshopCode { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Contract Contract { get; set; }
    }
}
