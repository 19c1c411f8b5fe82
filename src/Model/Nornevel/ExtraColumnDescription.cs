/*
 * Maps a row of the FMK.ExtraColumnDescription table. For one entity type name, it holds a
 * description and an optional order number for a fixed set of extra columns: 15 string, 5 date, 5
 * integer, 10 decimal and 5 URL columns. Descriptions and orders pair by type and index, so
 * StringColumn3Description and StringColumn3Order refer to the same column. The row has no
 * navigation properties and one Version column.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("FMK.ExtraColumnDescription")]
    public class ExtraColumnDescription
    {
        /// <summary>
        /// The key is not generated by the database, so callers assign it; if unset, it stays zero.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ExtraColumnDescriptionID { get; set; }

        /// <summary>
        /// Required, so a null name fails validation. The limit is 1000 characters, ten times that
        /// of each column description.
        /// </summary>
        [Required]
        [StringLength(1000)]
        public string EntityTypeName { get; set; }

        /// <summary>
        /// There are fifteen optional string column descriptions, each capped at 100 characters
        /// like every date, integer and decimal description below. Only the URL descriptions allow
        /// 500.
        /// </summary>
        [StringLength(100)]
        public string StringColumn1Description { get; set; }

        [StringLength(100)]
        public string StringColumn2Description { get; set; }

        [StringLength(100)]
        public string StringColumn3Description { get; set; }

        [StringLength(100)]
        public string StringColumn4Description { get; set; }

        [StringLength(100)]
        public string StringColumn5Description { get; set; }

        [StringLength(100)]
        public string StringColumn6Description { get; set; }

        [StringLength(100)]
        public string StringColumn7Description { get; set; }

        [StringLength(100)]
        public string StringColumn8Description { get; set; }

        [StringLength(100)]
        public string StringColumn9Description { get; set; }

        [StringLength(100)]
        public string StringColumn10Description { get; set; }

        [StringLength(100)]
        public string StringColumn11Description { get; set; }

        [StringLength(100)]
        public string StringColumn12Description { get; set; }

        [StringLength(100)]
        public string StringColumn13Description { get; set; }

        [StringLength(100)]
        public string StringColumn14Description { get; set; }

        [StringLength(100)]
        public string StringColumn15Description { get; set; }

        /// <summary>
        /// Date column descriptions run only to index 5, so there is no slot for a sixth date
        /// column.
        /// </summary>
        [StringLength(100)]
        public string DateColumn1Description { get; set; }

        [StringLength(100)]
        public string DateColumn2Description { get; set; }

        [StringLength(100)]
        public string DateColumn3Description { get; set; }

        [StringLength(100)]
        public string DateColumn4Description { get; set; }

        [StringLength(100)]
        public string DateColumn5Description { get; set; }

        /// <summary>
        /// Integer descriptions also stop at 5, while the decimal descriptions below run to 10.
        /// </summary>
        [StringLength(100)]
        public string IntegerColumn1Description { get; set; }

        [StringLength(100)]
        public string IntegerColumn2Description { get; set; }

        [StringLength(100)]
        public string IntegerColumn3Description { get; set; }

        [StringLength(100)]
        public string IntegerColumn4Description { get; set; }

        [StringLength(100)]
        public string IntegerColumn5Description { get; set; }

        /// <summary>
        /// Ten decimal column descriptions follow, the largest group after the 15 string columns.
        /// </summary>
        [StringLength(100)]
        public string DecimalColumn1Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn2Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn3Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn4Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn5Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn6Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn7Description { get; set; }

        [StringLength(100)]
        
        public string DecimalColumn8Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn9Description { get; set; }

        [StringLength(100)]
        public string DecimalColumn10Description { get; set; }

        /// <summary>
        /// Order values are nullable ints with no range or uniqueness rule in this class. So
        /// StringColumn1Order and DateColumn1Order could both be 1, or both be null, and nothing
        /// here rejects it. Any sorting must decide how to treat ties and nulls.
        /// </summary>
        public int? StringColumn1Order { get; set; }

        public int? StringColumn2Order { get; set; }

        public int? StringColumn3Order { get; set; }

        public int? StringColumn4Order { get; set; }

        public int? StringColumn5Order { get; set; }

        public int? StringColumn6Order { get; set; }

        public int? StringColumn7Order { get; set; }

        public int? StringColumn8Order { get; set; }

        public int? StringColumn9Order { get; set; }

        public int? StringColumn10Order { get; set; }

        public int? StringColumn11Order { get; set; }

        public int? StringColumn12Order { get; set; }

        public int? StringColumn13Order { get; set; }

        public int? StringColumn14Order { get; set; }

        public int? StringColumn15Order { get; set; }

        /// <summary>
        /// Date, integer and decimal orders follow the same pattern, indexed to match their
        /// descriptions above.
        /// </summary>
        public int? DateColumn1Order { get; set; }

        public int? DateColumn2Order { get; set; }

        public int? DateColumn3Order { get; set; }

        public int? DateColumn4Order { get; set; }

        public int? DateColumn5Order { get; set; }

        public int? IntegerColumn1Order { get; set; }

        public int? IntegerColumn2Order { get; set; }

        public int? IntegerColumn3Order { get; set; }

        public int? IntegerColumn4Order { get; set; }

        public int? IntegerColumn5Order { get; set; }

        public int? DecimalColumn1Order { get; set; }

        public int? DecimalColumn2Order { get; set; }

        public int? DecimalColumn3Order { get; set; }

        public int? DecimalColumn4Order { get; set; }

        public int? DecimalColumn5Order { get; set; }

        public int? DecimalColumn6Order { get; set; }

        public int? DecimalColumn7Order { get; set; }

        public int? DecimalColumn8Order { get; set; }

        public int? DecimalColumn9Order { get; set; }

        public int? DecimalColumn10Order { get; set; }

        /// <summary>
        /// A plain int with no ConcurrencyCheck or Timestamp attribute, so nothing in this class
        /// makes Entity Framework compare it when saving.
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// The five URL descriptions allow 500 characters rather than 100, and they come after
        /// Version rather than with the other descriptions.
        /// </summary>
        [StringLength(500)]
        public string UrlColumn1Description { get; set; }

        [StringLength(500)]
        public string UrlColumn2Description { get; set; }

        [StringLength(500)]
        public string UrlColumn3Description { get; set; }

        [StringLength(500)]
        public string UrlColumn4Description { get; set; }

        [StringLength(500)]
        public string UrlColumn5Description { get; set; }

        /// <summary>
        /// URL column orders pair with the URL descriptions by index, as the other groups do.
        /// </summary>
        public int? UrlColumn1Order { get; set; }

        public int? UrlColumn2Order { get; set; }

        public int? UrlColumn3Order { get; set; }

        public int? UrlColumn4Order { get; set; }

        public int? UrlColumn5Order { get; set; }
    }
}
