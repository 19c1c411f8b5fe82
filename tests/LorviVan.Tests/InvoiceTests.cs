/*
 * Exercises the sales and voucher endpoints through SalesRows.Post against ERP rows written
 * straight into the database with AppFactory.Execute, then checks both the JSON reply and the rows
 * the program wrote back. xUnit builds the class again for each test while the AppFactory fixture
 * and its database last for the whole class, so rows accumulate across tests. The version and
 * stock rows are inserted only if FMK.Version is empty, and each test uses its own ids, numbers
 * and fiscal years. Before creating rows a test sets the id counters in FMK.IDGeneration with
 * SalesRows.SetCounter, so the new ids are known: a counter at 100 yields id 101.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// A quotation turned into an invoice, sales invoices read, a sales
    /// return recorded and a customer's vouchers read, on rows inserted through the stand-in.
    /// </summary>
    public class InvoiceTests : IClassFixture<AppFactory>
    {
        /// <summary>
        /// Entity type name under which FMK.ExtraData keeps an invoice's note; a note is found by
        /// this name together with EntityRef equal to the invoice id.
        /// </summary>
        private const string InvoiceNote = "SG.Sales.InvoiceManagement.Common.DsInvoice";
        private readonly AppFactory _app;

        public InvoiceTests(AppFactory app)
        {
            _app = app;
            SalesRows.InsertBase(app);
            // Guards the inserts below so they happen once per database, since this constructor
            // runs for every test.
            if (!_app.Query<int>("SELECT VersionID FROM FMK.Version").Any())
            {
                _app.Execute("INSERT INTO FMK.Version (VersionID, Major, Minor, Build, Revision, CreationDate) VALUES (1, 6, 0, 1, 2, '2025-01-01')");
                // Gives item 101 a quantity of 10 and item 103 a quantity of 1 in stock 1 for
                // fiscal year 1.
                _app.Execute("INSERT INTO INV.ItemStockSummary (ItemStockSummaryID, StockRef, ItemRef, Quantity, SaleQuantity, FiscalYearRef) VALUES (1, 1, 101, 10, 0, 1), (2, 1, 103, 1, 0, 1)");
            }
        }

        private Task<JObject> Post(string route, object body) => SalesRows.Post(_app, route, body);

        /// <summary>
        /// An invoice with lines of A-1 (2 x 100, stock 1) and B-2 (1 x 50, no stock) and a note.
        /// </summary>
        private void InsertInvoice(int id, int number, string date, int customer = 1, int fiscalYear = 1, int? quotation = null)
        {
            // Header totals agree with the two lines: price 250 = 200 + 50, discount 10, tax 24 =
            // 19 + 5, net 264 = 209 + 55.
            _app.Execute("INSERT INTO SLS.Invoice (InvoiceId, QuotationRef, CustomerPartyRef, CustomerRealName, SaleTypeRef, PartyAddressRef, Number, Date, CurrencyRef, SLRef, DeliveryLocationRef, State, Price, PriceInBaseCurrency, Discount, Tax, NetPrice, NetPriceInBaseCurrency, Rate, Version, Creator, CreationDate, FiscalYearRef) " +
                         "VALUES (@id, @quotation, @customer, 'Customer', 1, NULL, @number, @date, 1, 1, 1, 1, 250, 250, 10, 24, 264, 264, 1, 1, 1, @date, @fiscalYear)",
                new { id, quotation, customer, number, date, fiscalYear });
            _app.Execute("INSERT INTO SLS.InvoiceItem (InvoiceItemID, InvoiceRef, RowID, ItemRef, StockRef, Quantity, Fee, Price, PriceInBaseCurrency, Discount, DiscountInBaseCurrency, Tax, NetPrice, NetPriceInBaseCurrency, Rate) VALUES " +
                         "(@first, @id, 1, 101, 1, 2, 100, 200, 200, 10, 10, 19, 209, 209, 1), (@second, @id, 2, 102, NULL, 1, 50, 50, 50, 0, 0, 5, 55, 55, 1)",
                new { id, first = id * 10 + 1, second = id * 10 + 2 });
            // The note row reuses the invoice id as its ExtraDataID, which lets a test delete one
            // invoice's note by that id.
            _app.Execute("INSERT INTO FMK.ExtraData (ExtraDataID, EntityTypeName, EntityRef, Note, Version) VALUES (@id, @InvoiceNote, @id, 'Paid in cash', 1)", new { id, InvoiceNote });
        }

        /// <summary>
        /// Reads an invoice's lines in RowID order as tuples, so a whole line, including its
        /// nullable StockRef and QuotationItemRef, is compared at once.
        /// </summary>
        private List<(int InvoiceItemID, int RowID, int ItemRef, decimal Quantity, decimal Price, int? StockRef, int? QuotationItemRef)> Lines(int invoiceId) =>
            _app.Query<(int, int, int, decimal, decimal, int?, int?)>("SELECT InvoiceItemID, RowID, ItemRef, Quantity, Price, StockRef, QuotationItemRef FROM SLS.InvoiceItem WHERE InvoiceRef = @invoiceId ORDER BY RowID", new { invoiceId });

        [Fact]
        public async Task AQuotationBecomesAnInvoiceWithItsLinesByIdOrNumber()
        {
            // Quotations 11 and 12 share customer 1 and fiscal year 1, and 12 has no note; 13 is
            // in fiscal year 2 with customer 2, which makes the per-year numbering visible below.
            SalesRows.InsertQuotation(_app, 11, 7001);
            SalesRows.InsertQuotation(_app, 12, 7002, note: null);
            SalesRows.InsertQuotation(_app, 13, 7003, customer: 2, fiscalYear: 2);
            // With these counters the first new invoice is 101, its lines start at 1001 and its
            // note at 901.
            SalesRows.SetCounter(_app, "SLS.Invoice", 100);
            SalesRows.SetCounter(_app, "SLS.InvoiceItem", 1000);
            SalesRows.SetCounter(_app, "FMK.ExtraData", 900);

            // The reply's object is the new invoice id and its number joined by '&': "101&1" means
            // id 101, number 1.
            var byId = await Post("GenerateQuotationToInvoiceByQuotationId", new { QuotationId = 11, Email = "seller@example.com" });
            Assert.Equal("200", (string)byId["code"]);
            Assert.Equal("101&1", (string)byId["object"]);
            var invoice = _app.Query<(int QuotationRef, int CustomerPartyRef, string CustomerRealName, decimal Price, decimal Discount, decimal Tax, decimal NetPriceInBaseCurrency, int Creator, int Number, int FiscalYearRef)>(
                "SELECT QuotationRef, CustomerPartyRef, CustomerRealName, Price, Discount, Tax, NetPriceInBaseCurrency, Creator, Number, FiscalYearRef FROM SLS.Invoice WHERE InvoiceId = 101").Single();
            // The invoice copies the quotation's customer and totals; Creator is 2 although only
            // an Email was posted, and Number is 1 as the first invoice of fiscal year 1.
            Assert.Equal((11, 1, "Ali Rezaei", 250m, 10m, 24m, 264m, 2, 1, 1), invoice);
            // Quotation item 112 (item 102, no stock) becomes row 1 with id 1001 and item 111
            // becomes row 2, each keeping its QuotationItemRef.
            Assert.Equal(new[] { (1001, 1, 102, 1m, 50m, (int?)null, (int?)112), (1002, 2, 101, 2m, 200m, 1, 111) }, Lines(101));
            Assert.Equal("Deliver on Monday", _app.Query<string>("SELECT Note FROM FMK.ExtraData WHERE EntityRef = 101 AND EntityTypeName = @InvoiceNote", new { InvoiceNote }).Single());
            // Converting closes the quotation and records each line's quantity as used; by
            // QuotationItemID descending the used quantities are 1 then 2, matching the invoice
            // lines.
            Assert.True(_app.Query<bool>("SELECT Closed FROM SLS.Quotation WHERE QuotationId = 11").Single());
            Assert.Equal(new[] { 1m, 2m }, _app.Query<decimal>("SELECT UsedQuantity FROM SLS.QuotationItem WHERE QuotationRef = 11 ORDER BY QuotationItemID DESC"));

            // The id-only route needs no email; "102&2" shows both the id and the year-1 number
            // moved on by one, and the missing note does not stop the conversion.
            var plain = await Post("GenerateQuotationToInvoice", new { QuotationId = 12 });
            Assert.Equal("102&2", (string)plain["object"]);
            Assert.Equal(2, Lines(102).Count);
            Assert.True(_app.Query<bool>("SELECT Closed FROM SLS.Quotation WHERE QuotationId = 12").Single());

            // The number runs per fiscal year: the first invoice of year 2 is number 1.
            var byNumber = await Post("GenerateQuotationToInvoiceByQuotationNumber", new { Number = 7003, Creator = 1 });
            Assert.Equal("103&1", (string)byNumber["object"]);
            Assert.Equal((13, 2, 2), _app.Query<(int, int, int)>("SELECT QuotationRef, CustomerPartyRef, FiscalYearRef FROM SLS.Invoice WHERE InvoiceId = 103").Single());
        }

        [Fact]
        public async Task AQuotationThatCannotBeInvoicedLeavesNoInvoiceAndStaysOpen()
        {
            // Quotation 31's second line is pointed at item 777, which is expected to be unknown,
            // and quotation 32 loses every line; both sit in fiscal year 6.
            SalesRows.InsertQuotation(_app, 31, 7101, fiscalYear: 6);
            _app.Execute("UPDATE SLS.QuotationItem SET ItemRef = 777 WHERE QuotationItemID = 312");
            SalesRows.InsertQuotation(_app, 32, 7102, fiscalYear: 6);
            _app.Execute("DELETE FROM SLS.QuotationItem WHERE QuotationRef = 32");
            SalesRows.SetCounter(_app, "SLS.Invoice", 150);
            SalesRows.SetCounter(_app, "SLS.InvoiceItem", 1500);

            // An unknown quotation, an unknown item and an empty quotation each come back as an
            // Application Error text in object; code 804 accompanies the unknown item.
            var missing = await Post("GenerateQuotationToInvoiceByQuotationId", new { QuotationId = 999 });
            Assert.Equal("Application Error : Cant Find Quotation Ref", (string)missing["object"]);
            var unknownItem = await Post("GenerateQuotationToInvoiceByQuotationId", new { QuotationId = 31 });
            Assert.Equal("804", (string)unknownItem["code"]);
            Assert.Equal("Application Error : Item Not Found", (string)unknownItem["object"]);
            var noLines = await Post("GenerateQuotationToInvoiceByQuotationId", new { QuotationId = 32 });
            Assert.Equal("Application Error : Item Invoice Not Found", (string)noLines["object"]);

            // The failures leave no invoice or line above the counters set here, both quotations
            // stay open, and the invoice counter is still 150.
            Assert.Empty(_app.Query<int>("SELECT InvoiceId FROM SLS.Invoice WHERE QuotationRef IN (31, 32) OR InvoiceId > 150 AND InvoiceId < 200"));
            Assert.Empty(_app.Query<int>("SELECT InvoiceItemID FROM SLS.InvoiceItem WHERE InvoiceItemID > 1500 AND InvoiceItemID < 2000"));
            Assert.Equal(new[] { false, false }, _app.Query<bool>("SELECT Closed FROM SLS.Quotation WHERE QuotationId IN (31, 32)"));
            Assert.Equal(150, _app.Query<int>("SELECT LastId FROM FMK.IDGeneration WHERE TableName = 'SLS.Invoice'").Single());
        }

        [Fact]
        public async Task SalesInvoicesAreReadWholeByDateByPageAndWithTheirLinesByEachFilter()
        {
            // Two invoices differing in month, customer, fiscal year and quotation, 201 tied to
            // quotation 21, so each filter below picks out one of them.
            InsertInvoice(201, 5001, "2025-06-10", fiscalYear: 7, quotation: 21);
            InsertInvoice(202, 5002, "2025-08-01", customer: 2, fiscalYear: 8);
            // Keeps only ids 201 and 202, in reply order, because invoices written by other tests
            // in the same database also come back from broad reads.
            static int[] Ids(JObject reply) => reply["object"].Select(i => (int)i["invoiceId"]).Where(id => id is 201 or 202).ToArray();

            var all = await Post("GetInvoice", new { });
            Assert.Equal("200", (string)all["code"]);
            Assert.Equal(new[] { 201, 202 }, Ids(all));
            var june = await Post("GetInvoiceByDate", new { StartDate = "2025-06-01", EndDate = "2025-06-30" });
            Assert.Equal(new[] { 201 }, Ids(june));
            // Limited 1 with Skip 1 returns a page of a single invoice.
            var page = await Post("GetInvoiceLimited", new { Limited = 1, Skip = 1 });
            Assert.Single(page["object"]);

            // Read by invoice id, the object is one invoice with its customer's code, its note as
            // description and the titles of both its lines.
            var byRef = await Post("GetInvoiceInvoiceItemByInvoiceRef", new { InvoiceRef = 201 });
            Assert.Equal("200", (string)byRef["code"]);
            Assert.Equal("1001", (string)byRef["object"]["customerPartyCode"]);
            Assert.Equal("Paid in cash", (string)byRef["object"]["description"]);
            Assert.Equal(new[] { "Delivery", "Chair" }, byRef["object"]["invoiceItem"].Select(i => (string)i["itemTitle"]));

            // An invoice without a note is read by its number too.
            _app.Execute("DELETE FROM FMK.ExtraData WHERE ExtraDataID = 202");
            // The number route returns a list, and the deleted note does not drop the invoice or
            // either of its two lines.
            var byNumber = await Post("GetInvoiceInvoiceItemByNumber", new { Number = 5002 });
            Assert.Equal(202, (int)byNumber["object"].Single()["invoiceId"]);
            Assert.Equal(2, byNumber["object"].Single()["invoiceItem"].Count());
            Assert.Equal(new[] { 202 }, Ids(await Post("GetInvoiceInvoiceItemByCustomerRef", new { CustomerRef = 2 })));
            Assert.Equal(new[] { 202 }, Ids(await Post("GetInvoiceInvoiceItemByFiscalYearsRef", new { FiscalYearRef = 8 })));
            Assert.Equal(new[] { 201 }, Ids(await Post("GetInvoiceInvoiceItemByQuotationRef", new { QuotationRef = 21 })));
            // Both invoices have sale type 1, and this read lists 202 before 201.
            var bySaleType = await Post("GetInvoiceInvoiceItemBySaleTypeRef", new { SaleTypeRef = 1 });
            Assert.Equal(new[] { 202, 201 }, Ids(bySaleType));
            Assert.Equal(2, bySaleType["object"].First(i => (int)i["invoiceId"] == 201)["invoiceItem"].Count());

            // The read by DL code keeps only the lines that have a stock.
            var byCode = await Post("GetInoviceInvoiceItemByCustomerCode", new { CustomerCode = "1001" });
            // Invoice 201's line for item 102 has no StockRef, so only the line in stock 1
            // remains.
            var invoice = byCode["object"].Single(i => (int)i["invoiceId"] == 201);
            Assert.Equal("Main", (string)invoice["invoiceItem"].Single()["stockTitle"]);

            var lines = await Post("GetInvoiceItemByInvoiceRef", new { InvoiceRef = 201 });
            // Lines come back by descending InvoiceItemID, 2012 before 2011.
            Assert.Equal(new[] { 2012, 2011 }, lines["object"].Select(i => (int)i["invoiceItemID"]));
        }

        [Fact]
        public async Task ASalesReturnIsRecordedWithItsLinesAndTheNextNumberOfItsYear()
        {
            // An earlier return numbered 41 in fiscal year 5 makes the new return number 42 of
            // that year.
            _app.Execute("INSERT INTO SLS.ReturnedInvoice (ReturnedInvoiceId, CustomerPartyRef, Number, FiscalYearRef) VALUES (300, 1, 41, 5)");
            // The second line sends null Discount and Description, which are stored as 0 and an
            // empty string.
            var lines = new[]
            {
                new { ItemRef = 101, StockRef = (int?)1, Quantity = 1m, Fee = 100m, Price = 100m, Discount = (decimal?)5, Tax = (decimal?)9, Duty = (decimal?)0, NetPrice = 104m, Description = "Broken leg" },
                new { ItemRef = 102, StockRef = (int?)null, Quantity = 1m, Fee = 50m, Price = 50m, Discount = (decimal?)null, Tax = (decimal?)5, Duty = (decimal?)0, NetPrice = 55m, Description = (string)null },
            };

            // Totals agree: net 159 = 150 - 5 + 14, and the first line's 104 = 100 - 5 + 9; the
            // reply's object is the new return's id, 301.
            var recorded = await Post("GenerateReturnInvoice", new { CustomerPartyRef = 1, CustomerRealName = "Ali Rezaei", FiscalYearsRef = 5, QuotationRef = 11, Date = "2025-09-01", Price = 150, Discount = 5, Addition = 0, Tax = 14, Duty = 0, NetPrice = 159, InvoiceItem = lines });
            Assert.Equal("200", (string)recorded["code"]);
            Assert.Equal("301", (string)recorded["object"]);
            var header = _app.Query<(int Number, int CustomerPartyRef, string CustomerRealName, decimal Price, decimal PriceInBaseCurrency, decimal NetPriceInBaseCurrency, int QuotationRef)>(
                "SELECT Number, CustomerPartyRef, CustomerRealName, Price, PriceInBaseCurrency, NetPriceInBaseCurrency, QuotationRef FROM SLS.ReturnedInvoice WHERE ReturnedInvoiceId = 301").Single();
            // The base-currency amounts equal the posted ones, and QuotationRef keeps the posted
            // 11.
            Assert.Equal((42, 1, "Ali Rezaei", 150m, 150m, 159m, 11), header);
            var returned = _app.Query<(int RowID, int ItemRef, int? StockRef, decimal Quantity, decimal Discount, decimal Tax, decimal NetPriceInBaseCurrency, string Description)>(
                "SELECT RowID, ItemRef, StockRef, Quantity, Discount, Tax, NetPriceInBaseCurrency, Description FROM SLS.ReturnedInvoiceItem WHERE ReturnedInvoiceRef = 301 ORDER BY RowID");
            Assert.Equal(new[] { (1, 101, (int?)1, 1m, 5m, 9m, 104m, "Broken leg"), (2, 102, null, 1m, 0m, 5m, 55m, "") }, returned);
        }

        [Fact]
        public async Task ACustomersVouchersAreReadWithTheLinesOnItsLedgerByCodeOrParty()
        {
            // Lines sit on DL 10 or 11; as the assertions show, code 1001 matches DL 10 and party
            // 2 matches DL 11, so voucher 401 appears in both reads, each time with only its line
            // on that DL.
            _app.Execute("INSERT INTO ACC.Voucher (VoucherId, Number, Date, FiscalYearRef, Description) VALUES (401, 10, '2025-05-01', 1, 'Sale 101'), (402, 11, '2025-06-01', 1, 'Receipt'), (403, 12, '2025-06-02', 1, 'Sale 103')");
            _app.Execute("INSERT INTO ACC.VoucherItem (VoucherItemId, VoucherRef, RowNumber, AccountSLRef, DLRef, Debit, Credit) VALUES " +
                         "(4011, 401, 1, 1, 10, 264, 0), (4012, 401, 2, 1, 11, 50, 0), (4021, 402, 1, 1, 10, 0, 100), (4031, 403, 1, 1, 11, 80, 0)");

            var byCode = await Post("GetCustomerVoucherByCode", new { Code = "1001" });
            Assert.Equal("200", (string)byCode["code"]);
            Assert.Equal(new[] { 401, 402 }, byCode["object"].Select(v => (int)v["voucherId"]));
            Assert.Equal(new[] { 4011 }, byCode["object"][0]["voucherItem"].Select(i => (int)i["voucherItemId"]));
            // The receipt's single line on DL 10 carries the 100 credit.
            Assert.Equal(100m, (decimal)byCode["object"][1]["voucherItem"].Single()["credit"]);

            var byParty = await Post("GetCustomerVoucherByPartyId", new { PartyId = 2 });
            Assert.Equal(new[] { 401, 403 }, byParty["object"].Select(v => (int)v["voucherId"]));
            Assert.Equal(new[] { 4012 }, byParty["object"][0]["voucherItem"].Select(i => (int)i["voucherItemId"]));

            var none = await Post("GetCustomerVoucherByCode", new { Code = "9999" });
            // A code with no vouchers answers with code 202 instead of 200.
            Assert.Equal("202", (string)none["code"]);
        }
    }
}
