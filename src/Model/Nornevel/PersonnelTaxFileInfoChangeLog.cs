/*
 * Entity Framework entity for table PAY.PersonnelTaxFileInfoChangeLog, recording one dated entry
 * tied to a personnel record.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PersonnelTaxFileInfoChangeLog")]
    public partial class PersonnelTaxFileInfoChangeLog
    {
        /// <summary>
        /// The database does not generate this key, so the caller must set a unique value before
        /// insert.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int PersonnelTaxFileInfoChangeLogId { get; set; }
        public int PersonnelRef { get; set; }
        public System.DateTime ChangeInfoDate { get; set; }
    
        public virtual Personnel Personnel { get; set; }
    }
}
