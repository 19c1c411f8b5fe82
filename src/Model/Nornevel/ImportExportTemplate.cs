/*
 * Stores an import or export template as raw bytes, with PersianTitle and EnglishTitle, a GUID, a
 * Type string and an optional IsImport flag.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("FMK.ImportExportTemplate")]
    public class ImportExportTemplate
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ImportExportTemplateID { get; set; }
        [StringLength(255)]
        public string PersianTitle { get; set; }
        [StringLength(255)]
        public string EnglishTitle { get; set; }
        /// <summary>
        /// A byte array with no length limit; EF loads it in full whenever the entity is loaded.
        /// </summary>
        public byte[] Template { get; set; }
        public System.Guid GUID { get; set; }
        /// <summary>
        /// Unlike the titles, Type has no StringLength, so its length is not bounded here.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// Nullable bool, so null leaves the direction unset, which is distinct from false.
        /// </summary>
        public Nullable<bool> IsImport { get; set; }
    }
}
