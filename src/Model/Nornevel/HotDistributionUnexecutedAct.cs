/*
 * Stores one act of a hot distribution that was not carried out. Each act is tied to an area and
 * path and optionally to a party address and an UnexecutedActReason. Rows carry two 250-character
 * descriptions, a text Guid, and creation and modification audit fields, but no Version column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("DST.HotDistributionUnexecutedAct")]
    public class HotDistributionUnexecutedAct
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int HotDistributionUnexecutedActId { get; set; }
        public int HotDistributionRef { get; set; }
        public int AreaAndPathRef { get; set; }
        public Nullable<int> PartyAddressRef { get; set; }
        public Nullable<int> UnexecutedActReasonRef { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }
        /// <summary>
        /// Kept as text rather than System.Guid. 36 is the length of a GUID in the usual hyphenated
        /// form, 32 hex digits plus 4 hyphens, so a braced form with 38 characters will not fit.
        /// </summary>
        [StringLength(36)]
        public string Guid { get; set; }
        public int Creator { get; set; }
        /// <summary>
        /// Non-nullable DateTime, so if the caller never sets it, DateTime.MinValue is what gets
        /// saved.
        /// </summary>
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }

        public virtual AreaAndPath AreaAndPath { get; set; }
        public virtual HotDistribution HotDistribution { get; set; }
        public virtual PartyAddress PartyAddress { get; set; }
        public virtual UnexecutedActReason UnexecutedActReason { get; set; }
    }
}
