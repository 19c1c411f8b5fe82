using LorviVan.Database;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.SLS
{
	public partial class RepositoryQuotation
    {
        /// <summary>
        /// Every quotation, newest first, each with its lines newest first.
        /// </summary>
        public async Task<List<Quotation>> GetQuotation()
        {
            return await GetQuotationQuotationItem("SELECT * FROM SLS.Quotation order by QuotationId desc", null);
        }

        /// <summary>
        /// The quotations of one customer party, newest first, each with its lines.
        /// </summary>
        public async Task<List<Quotation>> GetQuotationQuotationItemByCustomerRef(int? id)
        {
            return await GetQuotationQuotationItem("SELECT * FROM SLS.Quotation Where CustomerPartyRef = @CustomerPartyRef order by QuotationId desc", new { CustomerPartyRef = id });
        }

        /// <summary>
        /// The quotations of the parties whose DL has this code, newest first, each with its lines.
        /// </summary>
        public async Task<List<Quotation>> GetQuotationQuotationItemByCustomerCode(string code)
        {
            return await GetQuotationQuotationItem("SELECT q.* FROM ACC.DL INNER JOIN GNR.Party ON ACC.DL.DLId = GNR.Party.DLRef INNER JOIN SLS.Quotation AS q ON GNR.Party.PartyId = q.CustomerPartyRef WHERE (ACC.DL.Code = @Code) order by q.QuotationId desc", new { Code = code });
        }

        private async Task<List<Quotation>> GetQuotationQuotationItem(string query, object param)
        {
            var _Quotations = (await DapperEntities.ReturnListQuery<Quotation>(query, __connectionstring, param)).ToList();
            foreach (var _items in _Quotations)
            {
                var values = (await DapperEntities.ReturnListQuery<QuotationItem>("SELECT * FROM SLS.QuotationItem Where QuotationRef = @QuotationRef order by QuotationItemID desc", __connectionstring, new { QuotationRef = _items.QuotationId })).ToList();
                if (values.Any())
                    _items.QuotationItem = values;
            }
            return _Quotations;
        }
    }
}
