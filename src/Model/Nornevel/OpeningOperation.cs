/*
 * Maps an ACC.OpeningOperation row: a date, optional account and voucher references, descriptions
 * in two languages, audit fields and its OpeningOperationItem lines.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("ACC.OpeningOperation")]
    public partial class OpeningOperation
    {
        public OpeningOperation()
        {
            // Initialized empty so items can be added to a new operation before it is saved.
            this.OpeningOperationItem = new HashSet<OpeningOperationItem>();
        }
        /// <summary>
        /// The application assigns this key; the database does not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int OpeningOperationId { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// Both references are nullable, so an operation can exist without an account or a voucher.
        /// </summary>
        public Nullable<int> AccountSLRef { get; set; }
        public Nullable<int> VoucherRef { get; set; }
        [StringLength(250)]
        public string Description { get; set; }
        [StringLength(250)]
        public string Description_En { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
    
        public virtual Account Account { get; set; }
        public virtual Voucher Voucher { get; set; }
        public virtual ICollection<OpeningOperationItem> OpeningOperationItem { get; set; }
    }
}
