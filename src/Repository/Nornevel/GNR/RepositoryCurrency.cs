/*
 * Returns every GNR.Currency row ordered by id, opening a fresh connection on each call.
 */
using LorviVan.Database;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.GNR
{
    public class RepositoryCurrency
    {
        public async Task<List<Currency>> GetCurrency()
        {
            var result = await DapperEntities.ReturnListQuery<Currency>("SELECT * FROM GNR.Currency ORDER BY CurrencyID", Connection.SepiNornevel());
            return result.ToList();
        }
    }
}
