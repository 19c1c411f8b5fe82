/*
 * Entity for table POM.CommercialOrder: a dated, numbered order raised against a PurchaseOrder. It
 * carries a registration fee, sharing method, loading place, customs and origin references, and
 * optional voucher and payment header links. It owns its CommercialOrderItem rows and a set of
 * BillItem rows, and keeps version and audit fields like the other documents in this model.
 */
using LorviVan.Model.Nornevel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("POM.CommercialOrder")]
    public class CommercialOrder
    {
        public CommercialOrder()
        {
            // Both collections start empty so lines can be added to a new order without null
            // checks.
            BillItem = new HashSet<BillItem>();
            CommercialOrderItem = new HashSet<CommercialOrderItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommercialOrderID { get; set; }

        public int PurchaseOrderRef { get; set; }

        public int Number { get; set; }

        public DateTime Date { get; set; }

        public DateTime? ValidityDate { get; set; }

        /// <summary>
        /// DLRef is required, while SLRef may be null.
        /// </summary>
        public int DLRef { get; set; }

        public int? SLRef { get; set; }

        public decimal? RegisterFee { get; set; }

        public int? SharingMethod { get; set; }

        [StringLength(100)]
        public string LoadingPlace { get; set; }

        public int? InCustomsRef { get; set; }

        public int? OutCustomsRef { get; set; }

        public int? OriginCountryRef { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        public int FiscalYearRef { get; set; }

        public int? VoucherRef { get; set; }

        public int? PaymentHeaderRef { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        public virtual Account Account { get; set; }

        public virtual Voucher Voucher { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }

        public virtual ICollection<BillItem> BillItem { get; set; }

        public virtual Location Location { get; set; }

        /// <summary>
        /// The class does not tie Customs and Customs1 to InCustomsRef or OutCustomsRef, so confirm
        /// the pairing before using either.
        /// </summary>
        public virtual Customs Customs { get; set; }

        public virtual Customs Customs1 { get; set; }

        public virtual PaymentHeader PaymentHeader { get; set; }

        public virtual PurchaseOrder PurchaseOrder { get; set; }

        public virtual ICollection<CommercialOrderItem> CommercialOrderItem { get; set; }
    }
}
