/*
 * Keeps one int LastId per TableName in FMK.IDGeneration.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("FMK.IDGeneration")]
    public class IDGeneration
    {
        /// <summary>
        /// TableName is the primary key, so each name has at most one row; names over 100
        /// characters fail validation.
        /// </summary>
        [Key]
        [StringLength(100)]
        public string TableName { get; set; }
        public int LastId { get; set; }
    }
}
