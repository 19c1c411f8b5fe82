/*
 * Holds a licence's account, company, machine, date, support and status fields as plain
 * properties.
 */
namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A licence as reported to the licence server.
    /// </summary>
    public class ViewModelToken
    {
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// InstallDate, ExpireDate and ExpireSupport are not nullable, so a missing value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime InstallDate { get; set; }
        public bool HasSupport { get; set; }
        public string IP { get; set; }
        /// <summary>
        /// IsOk and IsInstalled default to false when not set.
        /// </summary>
        public bool IsOk { get; set; }
        public bool IsInstalled { get; set; }
        public string CompanyName { get; set; }
        public string Cpu { get; set; }
        public DateTime ExpireDate { get; set; }
        public DateTime ExpireSupport { get; set; }
        public string Hdd { get; set; }
        public string Local { get; set; }
        public string Phone { get; set; }
        public int Version { get; set; }
    }
}
