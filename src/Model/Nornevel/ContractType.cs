/*
 * Maps CNT.ContractType, a lookup of titled contract types with audit columns; both Title and
 * Title_En are required and limited to 50 characters. The Contract collection holds contracts of
 * this type and starts empty in the constructor, so it is not null on a new instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractType")]
    public class ContractType
    {
        public ContractType()
        {
            this.Contract = new HashSet<Contract>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractTypeID { get; set; }

        [Required]
        [StringLength(50)]
        public string Title { get; set; }

        [Required]
        [StringLength(50)]
        public string Title_En { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public virtual ICollection<Contract> Contract { get; set; }
    }
}
