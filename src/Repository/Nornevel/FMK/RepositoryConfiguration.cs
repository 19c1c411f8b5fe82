/*
 * Loads lookup lists for a configuration screen from a single SQL Server connection, running eight
 * queries in sequence and storing each result as a list on one view model. Each row maps onto the
 * shared Mapping shape. If any step throws, the whole result is null.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.ViewModels.Nornevel;
using System.Data.SqlClient;
using static LorviVan.ViewModels.Nornevel.ViewModelNornevelConfiguration;

namespace LorviVan.Repository.Nornevel.FMK
{
    public class RepositoryConfiguration
    {
        public async Task<ViewModelsConfiguration> GetConfiguration()
        {
            try
            {
                // await using disposes the connection when the method exits, whether it returns or
                // goes through the catch.
                await using SqlConnection con = new SqlConnection(Connection.SepiNornevel());
                ViewModelsConfiguration vm = new();
                // Each query aliases its key column to Id so every table fits the same Mapping
                // type.
                var unit = await con.QueryAsync<Mapping>("SELECT UnitID AS Id, Title FROM INV.Unit");
                vm.Unit = unit.ToList();
                var st = await con.QueryAsync<Mapping>("SELECT SaleTypeId AS Id, Title FROM     SLS.SaleType");
                vm.SaleType = st.ToList();
                // Only the stock query also selects Code; the other lists leave it at its default.
                var st2 = await con.QueryAsync<Mapping>("SELECT StockID AS Id, Code, Title FROM     INV.Stock");
                vm.Stock = st2.ToList();
                var fiscal = await con.QueryAsync<Mapping>("SELECT FiscalYearId AS Id, Title FROM     FMK.FiscalYear");
                vm.FiscalYears = fiscal.ToList();

                var pr = await con.QueryAsync<Mapping>("SELECT PriceNoteID AS Id, Title FROM     SLS.PriceNote");
                vm.PriceNoteItem = pr.ToList();

                var n = await con.QueryAsync<Mapping>("SELECT CurrencyID AS Id, Title FROM     GNR.Currency");
                vm.Currency = n.ToList();

                // Name is aliased to Title so user rows fit the same Id and Title pair as the
                // other lists.
                var u = await con.QueryAsync<Mapping>("SELECT UserID AS Id, Name  as Title FROM     FMK.[User]");
                vm.Users = u.ToList();


                var acc = await con.QueryAsync<Mapping>("SELECT AccountId AS Id, Title FROM     ACC.Account");
                vm.ACC = acc.ToList();


                return vm;

            }
            catch (Exception e)
            {

                // Lists already loaded are discarded, so callers get null rather than a partly
                // filled model.
                return null;
            }
        }



    }
}
