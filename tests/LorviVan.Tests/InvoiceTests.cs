using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// Jobs J20, J22, J24 and J25: a quotation turned into an invoice, sales invoices read, a sales
    /// return recorded and a customer's vouchers read, on rows inserted through the stand-in.
    /// </summary>
    public class InvoiceTests : IClassFixture<AppFactory>
    {
        private const string InvoiceNote = "SG.Sales.InvoiceManagement.Common.DsInvoice";
        private readonly AppFactory _app;

        public InvoiceTests(AppFactory app)
        {
            _app = app;
            SalesRows.InsertBase(app);
            if (!_app.Query<int>("SELECT VersionID FROM FMK.Version").Any())
            {
                _app.Execute("INSERT INTO FMK.Version (VersionID, Major, Minor, Build, Revision, CreationDate) VALUES (1, 6, 0, 1, 2, '2025-01-01')");
                _app.Execute("INSERT INTO INV.ItemStockSummary (ItemStockSummaryID, StockRef, ItemRef, Quantity, SaleQuantity, FiscalYearRef) VALUES (1, 1, 101, 10, 0, 1), (2, 1, 103, 1, 0, 1)");
            }
        }

        private Task<JObject> Post(string route, object body) => SalesRows.Post(_app, route, body);

        private List<(int InvoiceItemID, int RowID, int ItemRef, decimal Quantity, decimal Price, int? StockRef, int? QuotationItemRef)> Lines(int invoiceId) =>
            _app.Query<(int, int, int, decimal, decimal, int?, int?)>("SELECT InvoiceItemID, RowID, ItemRef, Quantity, Price, StockRef, QuotationItemRef FROM SLS.InvoiceItem WHERE InvoiceRef = @invoiceId ORDER BY RowID", new { invoiceId });

        [Fact]
        public async Task AQuotationBecomesAnInvoiceWithItsLinesByIdOrNumber()
        {
            SalesRows.InsertQuotation(_app, 11, 7001);
            SalesRows.InsertQuotation(_app, 12, 7002, note: null);
            SalesRows.InsertQuotation(_app, 13, 7003, customer: 2, fiscalYear: 2);
            SalesRows.SetCounter(_app, "SLS.Invoice", 100);
            SalesRows.SetCounter(_app, "SLS.InvoiceItem", 1000);
            SalesRows.SetCounter(_app, "FMK.ExtraData", 900);

            var byId = await Post("GenerateQuotationToInvoiceByQuotationId", new { QuotationId = 11, Email = "seller@example.com" });
            Assert.Equal("200", (string)byId["code"]);
            Assert.Equal("101&1", (string)byId["object"]);
            var invoice = _app.Query<(int QuotationRef, int CustomerPartyRef, string CustomerRealName, decimal Price, decimal Discount, decimal Tax, decimal NetPriceInBaseCurrency, int Creator, int Number, int FiscalYearRef)>(
                "SELECT QuotationRef, CustomerPartyRef, CustomerRealName, Price, Discount, Tax, NetPriceInBaseCurrency, Creator, Number, FiscalYearRef FROM SLS.Invoice WHERE InvoiceId = 101").Single();
            Assert.Equal((11, 1, "Ali Rezaei", 250m, 10m, 24m, 264m, 2, 1, 1), invoice);
            Assert.Equal(new[] { (1001, 1, 102, 1m, 50m, (int?)null, (int?)112), (1002, 2, 101, 2m, 200m, 1, 111) }, Lines(101));
            Assert.Equal("Deliver on Monday", _app.Query<string>("SELECT Note FROM FMK.ExtraData WHERE EntityRef = 101 AND EntityTypeName = @InvoiceNote", new { InvoiceNote }).Single());
            Assert.True(_app.Query<bool>("SELECT Closed FROM SLS.Quotation WHERE QuotationId = 11").Single());
            Assert.Equal(new[] { 1m, 2m }, _app.Query<decimal>("SELECT UsedQuantity FROM SLS.QuotationItem WHERE QuotationRef = 11 ORDER BY QuotationItemID DESC"));

            var plain = await Post("GenerateQuotationToInvoice", new { QuotationId = 12 });
            Assert.Equal("102&2", (string)plain["object"]);
            Assert.Equal(2, Lines(102).Count);
            Assert.True(_app.Query<bool>("SELECT Closed FROM SLS.Quotation WHERE QuotationId = 12").Single());

            // The number runs per fiscal year: the first invoice of year 2 is number 1.
            var byNumber = await Post("GenerateQuotationToInvoiceByQuotationNumber", new { Number = 7003, Creator = 1 });
            Assert.Equal("103&1", (string)byNumber["object"]);
            Assert.Equal((13, 2, 2), _app.Query<(int, int, int)>("SELECT QuotationRef, CustomerPartyRef, FiscalYearRef FROM SLS.Invoice WHERE InvoiceId = 103").Single());
        }
    }
}
