/*
 * Link row for table SLS.CommissionBroker assigning one Party to one Commission, with navigations
 * to both.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionBroker")]
    public class CommissionBroker
    {
        /// <summary>
        /// The database does not generate this id.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionBrokerId { get; set; }

        public int CommissionRef { get; set; }

        public int PartyRef { get; set; }

        public virtual Party Party { get; set; }

        public virtual Commission Commission { get; set; }
    }
}
