/*
 * Entity Framework entity for one row of an addition factor, holding a decimal FromValue and
 * ToValue pair with the addition type and amount that go with it.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("SLS.AdditionFactorItem")]
public class AdditionFactorItem
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AdditionFactorItemID { get; set; }

    public int AdditionFactorRef { get; set; }

    public decimal FromValue { get; set; }

    public decimal ToValue { get; set; }

    public int AdditionType { get; set; }

    public decimal Amount { get; set; }

    public virtual AdditionFactor AdditionFactor { get; set; }
}
