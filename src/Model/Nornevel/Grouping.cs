/*
 * Stores a classification row in the table named "GNR.Grouping", holding an EntityType string, a
 * Code and a FullCode, titles, audit fields, credit settings and an optional CalculationFormula.
 * An optional Grouping2 reference and the Grouping1 collection link groupings to one another.
 * Other records attach through three Item collections, two Party collections, and the
 * PriceNoteItem, AdditionFactor and Discount collections.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// طبقه بندی
    /// </summary>
    [Table("GNR.Grouping")]
    public class Grouping
    {
        /// <summary>
        /// All nine collections start empty, so a new Grouping can take related rows without null
        /// checks.
        /// </summary>
        public Grouping()
        {
            Grouping1 = new HashSet<Grouping>();
            Item = new HashSet<Item>();
            Item1 = new HashSet<Item>();
            Item2 = new HashSet<Item>();
            Party = new HashSet<Party>();
            Party1 = new HashSet<Party>();
            PriceNoteItem = new HashSet<PriceNoteItem>();
            AdditionFactor = new HashSet<AdditionFactor>();
            Discount = new HashSet<Discount>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int GroupingID { get; set; }

        /// <summary>
        /// EntityType allows up to 1000 characters, far more than Code or Title.
        /// </summary>
        [Required]
        [StringLength(1000)]
        public string EntityType { get; set; } = null!;

        /// <summary>
        /// Code and FullCode share the 250-character limit. Nothing in this class derives FullCode
        /// from Code or from the parent, so the caller must set both.
        /// </summary>
        [Required]
        [StringLength(250)]
        public string Code { get; set; } = null!;

        [Required]
        [StringLength(400)]
        public string Title { get; set; } = null!;

        [Required]
        [StringLength(400)]
        public string Title_En { get; set; } = null!;

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }

        /// <summary>
        /// CalculationFormulaRef and the CalculationFormula navigation are both nullable, so a
        /// grouping may have no formula.
        /// </summary>
        public int? CalculationFormulaRef { get; set; }

        /// <summary>
        /// ParentGroupRef and Grouping2 are nullable, so a grouping can store null here to mean
        /// that it has no parent, unlike Group.ParentRef.
        /// </summary>
        public int? ParentGroupRef { get; set; }

        /// <summary>
        /// MaximumCredit is nullable while HasCredit and CreditCheckingType are not. Nothing here
        /// ties them together, so a row with HasCredit true and MaximumCredit null can be stored.
        /// </summary>
        public decimal? MaximumCredit { get; set; }

        public bool HasCredit { get; set; }

        public int CreditCheckingType { get; set; }

        [Required]
        [StringLength(250)]
        public string FullCode { get; set; } = null!;

        public virtual CalculationFormula? CalculationFormula { get; set; }

        public virtual ICollection<Grouping> Grouping1 { get; set; }

        public virtual Grouping? Grouping2 { get; set; }

        /// <summary>
        /// Each Item collection is a separate relationship to Grouping, so one Item may appear in
        /// more than one of them.
        /// </summary>
        public virtual ICollection<Item> Item { get; set; }

        public virtual ICollection<Item> Item1 { get; set; }

        public virtual ICollection<Item> Item2 { get; set; }

        /// <summary>
        /// As with the Item collections, Party and Party1 are two separate relationships to
        /// Grouping.
        /// </summary>
        public virtual ICollection<Party> Party { get; set; }

        public virtual ICollection<Party> Party1 { get; set; }

        public virtual ICollection<PriceNoteItem> PriceNoteItem { get; set; }

        public virtual ICollection<AdditionFactor> AdditionFactor { get; set; }

        public virtual ICollection<Discount> Discount { get; set; }
    }
}
