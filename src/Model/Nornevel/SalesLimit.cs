/*
 * Maps a DST.SalesLimit header: a coded limit with bilingual titles, tied to a fiscal year and
 * active between StartDate and EndDate. Its SalesLimitItem rows name the items it covers, and
 * through SalesLimitItemParty they set quantities for each party.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("DST.SalesLimit")]
    public class SalesLimit
    {
        public SalesLimit()
        {
            this.SalesLimitItem = new HashSet<SalesLimitItem>();
        }

        /// <summary>
        /// The key is spelled with Id here but still matches the class-name convention, so no Key
        /// attribute is needed; the application supplies its value.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int SalesLimitId { get; set; }
        public int FiscalYearRef { get; set; }
        [Required]
        [StringLength(250)]
        public string Code { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        public int ControlType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsActive { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }
        public virtual ICollection<SalesLimitItem> SalesLimitItem { get; set; }
    }
}
