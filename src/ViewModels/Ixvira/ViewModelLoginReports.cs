/*
 * Holds one login session record for a party: its times, IP, device name and off flag.
 */
using LorviVan.Model.Nornevel;
using System;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira
{
    public class ViewModelLoginReports : ViewModelsToken
    {
        /// <summary>
        /// PartyRef and IsOff are the only members that are not nullable.
        /// </summary>
        public int PartyRef { get; set; }
        public Guid? Id { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public string? IP { get; set; }
        public string? DeviceName { get; set; }
        public bool IsOff { get; set; }
    }
}
