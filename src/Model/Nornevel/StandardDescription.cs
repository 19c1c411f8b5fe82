/*
 * Entity mapped to the FMK.StandardDescription table, holding an integer key and its text value
 * under an entity type name.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.StandardDescription")]
    public class StandardDescription
    {
        /// <summary>
        /// The database does not generate this id, so it must be set before the row is inserted.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int StandardDescriptionId { get; set; }
        [StringLength(250)]
        public string EntityTypeName { get; set; }
        public int Key { get; set; }
        [StringLength(250)]
        public string Value { get; set; }
        public int Version { get; set; }
    }
}
