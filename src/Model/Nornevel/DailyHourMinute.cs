/*
 * Entity for PAY.DailyHourMinute, holding one integer per payroll configuration and year.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("PAY.DailyHourMinute")]
public class DailyHourMinute
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]

    public int DailyHourMinuteId { get; set; }

    public int PayrollConfigurationRef { get; set; }

    public int Year { get; set; }

    /// <summary>
    /// C# forbids a member named like its class, so the property is DailyHourMinute1 and this
    /// attribute maps it to the DailyHourMinute column.
    /// </summary>
    [Column("DailyHourMinute")]

    public int DailyHourMinute1 { get; set; }

    public virtual PayrollConfiguration PayrollConfiguration { get; set; }
}
