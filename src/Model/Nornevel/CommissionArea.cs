/*
 * Link row for table SLS.CommissionArea joining one Commission to one area by int references, with
 * navigations to Commission and AreaAndPath.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("SLS.CommissionArea")]
    public class CommissionArea
    {
        /// <summary>
        /// The database does not generate this id.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommissionAreaId { get; set; }

        public int CommissionRef { get; set; }

        public int AreaRef { get; set; }

        public virtual AreaAndPath AreaAndPath { get; set; }

        public virtual Commission Commission { get; set; }
    }
}
