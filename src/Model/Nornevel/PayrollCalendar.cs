/*
 * Maps a row of PAY.PayrollCalendar: a year-and-month entry, optionally narrowed to a day, that
 * holds an hour-minute value under one payroll configuration.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("PAY.PayrollCalendar")]
    public class PayrollCalendar
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]

        public int PayrollCalendarId { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public Nullable<int> Day { get; set; }
        public Nullable<int> HourMinute { get; set; }

        /// <summary>
        /// The database computes this total. EF reads it back after saving and never writes it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.Computed)]
        public Nullable<int> TotalHourMinute { get; set; }
        public int PayrollConfigurationRef { get; set; }

        public virtual PayrollConfiguration PayrollConfiguration { get; set; }

    }
}
