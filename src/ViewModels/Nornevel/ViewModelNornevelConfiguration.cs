namespace LorviVan.ViewModels.Nornevel
{
    /// <summary>
    /// The ERP's default variables read by api/VariableConfiguration: one id/title list per lookup
    /// table.
    /// </summary>
    public class ViewModelNornevelConfiguration
    {
        public class ViewModelsConfiguration
        {
            public List<Mapping> Unit { get; set; }
            public List<Mapping> SaleType { get; set; }
            public List<Mapping> Stock { get; set; }
            public List<Mapping> FiscalYears { get; set; }
            public List<Mapping> PriceNoteItem { get; set; }
            public List<Mapping> Currency { get; set; }
            public List<Mapping> Users { get; set; }
            public List<Mapping> ACC { get; set; }
        }

        /// <summary>
        /// One lookup row; Code is read only for stocks.
        /// </summary>
        public class Mapping
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public int? Code { get; set; }
        }
    }
}
