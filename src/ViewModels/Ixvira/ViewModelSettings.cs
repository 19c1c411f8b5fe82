namespace LorviVan.ViewModels.Ixvira.ViewModelSettings
{
    /// <summary>
    /// The service settings kept in Configuration/NornevelConfiguration.json: the ERP database
    /// connection, the print pages' addresses and browser, and the ERP defaults used when a
    /// request leaves a reference out.
    /// </summary>
    public class ConfigNornevelConfiguration
    {
        public string ServerName { get; set; }
        public string DatabasePort { get; set; }
        public string DatabaseName { get; set; }
        public string DatabaseUsername { get; set; }
        public string DatabasePassword { get; set; }
        public string IPWebServer { get; set; }
        public string IPLocal { get; set; }
        public string Browser { get; set; }
        public string InvoiceTheme { get; set; }
        public string QuotationTheme { get; set; }
        public int DefaultFiscalYearsRef { get; set; }
        public int DefaultUserRef { get; set; }
        public int DefaultCurrencyRef { get; set; }
        public int DefaultSaleTypeRef { get; set; }
        public int? DefaultStockRef { get; set; }
        public int? DefaultUnitRef { get; set; }
        public int? SLDLRef { get; set; }
        public int? AccDLRef { get; set; }
        public string ConfigTypeParty { get; set; }
        public string ExpireDay { get; set; }
        public string LicenseServer { get; set; }
    }

    /// <summary>
    /// The settings as posted to api/UpdateNornevelConfiguration.
    /// </summary>
    public class ConfigNornevelConfigurationUpdate : ConfigNornevelConfiguration
    {
    }
}
