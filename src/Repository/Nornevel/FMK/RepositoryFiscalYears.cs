/*
 * Returns every FMK.FiscalYear row ordered by id, opening a fresh connection on each call.
 */
using LorviVan.Database;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.FMK
{
    public class RepositoryFiscalYears
    {
        public async Task<List<FiscalYear>> GetFiscalYear()
        {
            var result = await DapperEntities.ReturnListQuery<FiscalYear>("SELECT * FROM FMK.FiscalYear ORDER BY FiscalYearId", Connection.SepiNornevel());
            return result.ToList();
        }
    }
}
