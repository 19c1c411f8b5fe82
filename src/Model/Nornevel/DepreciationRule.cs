/*
 * Entity for AST.DepreciationRule, giving a depreciation method with an optional rate and useful
 * life, plus an optional group number, group title and description.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("AST.DepreciationRule")]
public class DepreciationRule
{
    /// <summary>
    /// Seven properties carry [Key], so a row is identified by DepreciationRuleID,
    /// DepreciationMethod, Version, Creator, CreationDate, LastModifier and LastModificationDate
    /// together, in Column Order 0 to 6. Two rows can share a DepreciationRuleID when any of the
    /// others differ.
    /// </summary>
    [Key]
    [Column(Order = 0)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DepreciationRuleID { get; set; }

    public int? GroupNo { get; set; }

    [StringLength(1000)]

    public string? GroupTitle { get; set; }

    /// <summary>
    /// Rate and useful life are both nullable, so a rule may set either, both or neither.
    /// </summary>
    public decimal? DepreciationRate { get; set; }

    public decimal? UsefulLife { get; set; }

    [Key]
    [Column(Order = 1)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DepreciationMethod { get; set; }

    [StringLength(1000)]

    public string? Description { get; set; }

    [Key]
    [Column(Order = 2)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int Version { get; set; }

    [Key]
    [Column(Order = 3)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int Creator { get; set; }

    [Key]
    [Column(Order = 4)]

    public DateTime CreationDate { get; set; }

    [Key]
    [Column(Order = 5)]
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int LastModifier { get; set; }

    [Key]
    [Column(Order = 6)]

    public DateTime LastModificationDate { get; set; }
}
