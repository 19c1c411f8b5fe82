/*
 * Maps FMK.Note, required free text attached to an entity by type name and integer key, with audit
 * fields. No navigation property ties EntityRef to any table.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("FMK.Note")]
    public partial class Note
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int NoteID { get; set; }
        [Required]
        [StringLength(1000)]
        public string EntityType { get; set; }
        public int EntityRef { get; set; }
        /// <summary>
        /// C# forbids a member with the same name as its class, so the property is Note1 and Column
        /// maps it to the Note column. No StringLength is set, so no length limit is declared.
        /// </summary>
        [Required]
        [Column("Note")]
        public string Note1 { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    }
}
