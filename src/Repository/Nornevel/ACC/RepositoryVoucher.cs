using Dapper;
using System.Data.SqlClient;
using LorviVan.Database;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.ACC
{
    /// <summary>
    /// Reads the accounting vouchers (ACC.Voucher) that post to a customer's ledger, each with its
    /// lines (ACC.VoucherItem) on that ledger.
    /// </summary>
    public class RepositoryVoucher
    {
        private string __connectionstring = Connection.SepiNornevel();

        /// <summary>
        /// The vouchers of the ledger (ACC.DL) with this code, oldest first.
        /// </summary>
        public List<Voucher> GetCustomerVoucherByCode(string code)
        {
            return GetCustomerVoucher("SELECT vi.* FROM ACC.VoucherItem AS vi INNER JOIN ACC.DL AS d ON d.DLId = vi.DLRef WHERE d.Code = @Code ORDER BY vi.RowNumber", new { Code = code });
        }

        /// <summary>
        /// The vouchers of the party's ledger, oldest first.
        /// </summary>
        public List<Voucher> GetCustomerVoucherByPartyId(int? partyId)
        {
            return GetCustomerVoucher("SELECT vi.* FROM ACC.VoucherItem AS vi INNER JOIN GNR.Party AS p ON p.DLRef = vi.DLRef WHERE p.PartyId = @PartyId ORDER BY vi.RowNumber", new { PartyId = partyId });
        }

        private List<Voucher> GetCustomerVoucher(string itemQuery, object param)
        {
            using var connection = new SqlConnection(__connectionstring);
            var items = connection.Query<VoucherItem>(itemQuery, param).ToList();
            var vouchers = connection.Query<Voucher>("SELECT * FROM ACC.Voucher WHERE VoucherId IN @Ids ORDER BY Date, Number", new { Ids = items.Select(i => i.VoucherRef).Distinct().ToList() }).ToList();
            foreach (var voucher in vouchers)
                voucher.VoucherItem = items.Where(i => i.VoucherRef == voucher.VoucherId).ToList();
            return vouchers;
        }
    }
}
