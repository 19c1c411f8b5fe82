/*
 * Link row for table SLS.CommissionItem naming one Item that a Commission covers, using required
 * int references with navigations to both.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionItem")]
    public class CommissionItem
    {
        /// <summary>
        /// The database does not generate this id.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionItemId { get; set; }

        public int CommissionRef { get; set; }

        public int ItemRef { get; set; }

        public virtual Item Item { get; set; }

        public virtual Commission Commission { get; set; }
    }
}
