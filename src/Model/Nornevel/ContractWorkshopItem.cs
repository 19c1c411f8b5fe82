/*
 * Maps one row of the CNT.ContractWorkshopItem table with Entity Framework data annotations, tying
 * a numbered, bilingual description to a contract and a workshop.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("CNT.ContractWorkshopItem")]
    public class ContractWorkshopItem
    {
        /// <summary>
        /// The application supplies this key; the database does not generate it, so inserts must
        /// set it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ContractWorkshopItemID { get; set; }

        public int RowNumber { get; set; }

        public int ContractRef { get; set; }

        public int WorkshopRef { get; set; }

        [StringLength(250)]
        public string Description { get; set; }

        [StringLength(250)]
        public string Description_En { get; set; }

        public virtual Contract Contract { get; set; }
    }
}
