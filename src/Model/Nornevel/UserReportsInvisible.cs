/*
 * Maps a table that holds only an ID and a report name of up to 255 characters, with no links to
 * other entities.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.[User]ReportsInvisible")]
    public class UserReportsInvisible
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int UserReportsInvisibleID { get; set; }

        [StringLength(255)]
        public string Name { get; set; }
    }
}
