/*
 * Maps a stored report definition with a name, Persian and English titles, a parent name and two
 * binary payloads. It has no navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.[User]Reports")]
    public class UserReports
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserReportsID { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(255)]
        public string PersianTitle { get; set; }

        [StringLength(255)]
        public string EnglishTitle { get; set; }
        /// <summary>
        /// Both byte arrays carry no size limit and may be null.
        /// </summary>
        public byte[] ReportData { get; set; }
        public byte[] XMLData { get; set; }

        [StringLength(255)]
        public string ParentName { get; set; }
        public Nullable<int> ReportMetaDataType { get; set; }
    }
}
