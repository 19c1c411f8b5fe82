/*
 * Maps INV.CompoundBarcode, a layout giving the positions of fields within a compound barcode. The
 * fields are a fixed part, a code, tracing, two quantities, a description and a serial, each given
 * by a start position with a length and/or separator. Items using a layout are reached through the
 * Item collection, which the constructor sets to an empty set so it is not null on a new object.
 * The key is not database-generated, so callers set CompoundBarcodeID.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("INV.CompoundBarcode")]
    public class CompoundBarcode
    {
        public CompoundBarcode()
        {
            this.Item = new HashSet<Item>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CompoundBarcodeID { get; set; }

        public int Code { get; set; }

        [Required]
        [StringLength(50)]
        public string Title { get; set; }

        [StringLength(50)]
        public string FixedPart { get; set; }

        public int? FixedPartStart { get; set; }

        public int ItemIdentifier { get; set; }

        /// <summary>
        /// CodeStart is the only non-nullable start position, so every layout says where the code
        /// begins; the other segments have nullable starts and can be left out.
        /// </summary>
        public int CodeStart { get; set; }

        public int? CodeLength { get; set; }

        [StringLength(50)]
        public string CodeSeparator { get; set; }

        public int? TracingStart { get; set; }

        public int? TracingLength { get; set; }

        [StringLength(50)]
        public string TracingSeparator { get; set; }

        public int? QuantityStart { get; set; }

        /// <summary>
        /// A quantity is described by a whole-number length plus a decimal separator and a decimal
        /// length.
        /// </summary>
        public int? QuantityWholeLength { get; set; }

        [StringLength(50)]
        public string QuantityDecimalSeparator { get; set; }

        public int? QuantityDecimalLength { get; set; }

        [StringLength(50)]
        public string QuantitySeparator { get; set; }

        public int? SecondaryQuantityStart { get; set; }

        public int? SecondaryQuantityWholeLength { get; set; }

        [StringLength(50)]
        public string SecondaryQuantityDecimalSeparator { get; set; }

        public int? SecondaryQuantityDecimalLength { get; set; }

        [StringLength(50)]
        public string SecondaryQuantitySeparator { get; set; }

        public int? DescriptionStart { get; set; }

        public int? DescriptionLength { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        public int Version { get; set; }

        [StringLength(50)]
        public string DescriptionSeparator { get; set; }

        public int? SerialStart { get; set; }

        public int? SerialLength { get; set; }

        public virtual ICollection<Item> Item { get; set; }
    }
}
