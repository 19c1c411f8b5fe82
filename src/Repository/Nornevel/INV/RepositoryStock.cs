/*
 * Returns every INV.Stock row ordered by StockID, opening a fresh connection on each call.
 */
using LorviVan.Database;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.INV
{
    public class RepositoryStock
    {
        public async Task<List<Stock>> GetStock()
        {
            var result = await DapperEntities.ReturnListQuery<Stock>("SELECT * FROM INV.Stock ORDER BY StockID", Connection.SepiNornevel());
            return result.ToList();
        }
    }
}
