/*
 * Stores one received text message of up to 3000 characters, with sender and receiver numbers, an
 * optional contact phone ref and contact type, and version and audit fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("MSG.Inbox")]
    public class Inbox
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int InboxID { get; set; }
        [StringLength(3000)]
        public string Text { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// Numbers are strings of up to 20 characters, so leading zeros and a plus sign are kept;
        /// nothing here checks that they are digits.
        /// </summary>
        [StringLength(20)]
        public string SenderNumber { get; set; }
        [StringLength(20)]
        public string ReceiverNumber { get; set; }
        /// <summary>
        /// A nullable int with no navigation property declared for it in this class.
        /// </summary>
        public Nullable<int> ContactPhoneRef { get; set; }
        public Nullable<int> ContactType { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    }
}
