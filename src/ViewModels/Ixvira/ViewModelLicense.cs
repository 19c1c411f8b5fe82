/*
 * Holds the fields of a license record, including install details, credentials, validity flag and
 * install and expiry dates.
 */
using LorviVan.Model.Nornevel;
using System;
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira
{
    public class ViewModelLicense : ViewModelsToken
    {
        /// <summary>
        /// Every member is nullable except License, which is the only string not annotated as
        /// nullable.
        /// </summary>
        public Guid? Id { get; set; }
        public string? CompanyName { get; set; }
        public string? Fullname { get; set; }
        public string? Phone { get; set; }
        public string? Internet { get; set; }
        public string? Port { get; set; }
        public string? Processor { get; set; }
        public string? HardDrive { get; set; } 
        public string? SystemHash { get; set; }
        public string License { get; set; }
        public int? Version { get; set; }
        public string? Username { get; set; }
        public string? Password { get; set; }
        public bool? IsOk { get; set; }
        public DateTime? InstallDate { get; set; }
        public DateTime? ExpireDate { get; set; }
    }
}
