/*
 * Entity Framework mapping of an opening-operation item that names a record by RecordType and
 * RecordId and sits under its parent OpeningOperation.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("ACC.OpeningOperationItem")]
    public class OpeningOperationItem
    {
        /// <summary>
        /// Key values come from the application, because the database does not generate them.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int OpeningOperationItemId { get; set; }

        public int OpeningOperationRef { get; set; }

        [Required]
        [StringLength(400)]
        public string RecordType { get; set; }

        public int RecordId { get; set; }

        public bool? Checked { get; set; }

        public int Version { get; set; }

        public virtual OpeningOperation OpeningOperation { get; set; }
    }
}
