/*
 * Maps CNT.ContractCompromiseItem, a dated note on a contract; Description is required and capped
 * at 250 characters, while Description_En is optional.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractCompromiseItem")]
    public class ContractCompromiseItem
    {
        /// <summary>
        /// Not database-generated: the caller sets the key.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractCompromiseItemID { get; set; }

        public int ContractRef { get; set; }

        public DateTime Date { get; set; }

        [Required]
        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Contract Contract { get; set; }
    }
}
