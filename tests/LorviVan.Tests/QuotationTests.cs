/*
 * Exercises the quotation routes against one database shared by the class fixture: reads by each
 * filter, adding lines, three update routes, delete, and refusals. Each test inserts its own
 * quotations under distinct ids and sets the SLS.QuotationItem key counter before saving, so the
 * keys of new lines can be asserted exactly. The helpers build request bodies and read lines and
 * notes straight from the tables, to compare with what the routes answered. In these requests
 * codes A-1, B-2 and C-3 are stored as items 101, 102 and 103, and Z-9 matches no item.
 */
using Newtonsoft.Json.Linq;

namespace LorviVan.Tests
{
    /// <summary>
    /// Quotations read with their lines, lines added, quotations updated and
    /// deleted, on rows inserted through the SQL Server stand-in.
    /// </summary>
    public class QuotationTests : IClassFixture<AppFactory>
    {
        private readonly AppFactory _app;

        public QuotationTests(AppFactory app)
        {
            _app = app;
            // This runs before every test, because xUnit creates a new instance for each one, and
            // every instance works on the same fixture database.
            SalesRows.InsertBase(app);
        }

        /// <summary>
        /// Fee is the unit price, and NetPrice adds the fixed Tax of 1, so Line("A-1", 2, 240)
        /// gives Fee 120 and NetPrice 241. With a null code the line names its item through ItemRef
        /// alone.
        /// </summary>
        private static object Line(string code, decimal quantity, decimal price, int? itemRef = null) =>
            new { ItemRef = itemRef, Code = code, Quantity = quantity, Fee = price / quantity, Price = price, Discount = 0, Addition = 0, Tax = 1, Duty = 0, NetPrice = price + 1 };

        /// <summary>
        /// The totals are fixed at Price 300, Tax 30 and NetPrice 330 by default and ignore the
        /// lines, which lets tests show that the stored totals come from the header.
        /// </summary>
        private static object Header(int? quotationId, object[] lines, int? number = null, string customerCode = null, int? customer = null, string note = null, int? fiscalYear = null, decimal netPrice = 330) =>
            new { QuotationId = quotationId, Number = number, CustomerPartyCode = customerCode, CustomerPartyRef = customer, FiscalYearRef = fiscalYear, Date = "2025-07-01", Price = 300, Discount = 0, Addition = 0, Tax = 30, Duty = 0, NetPrice = netPrice, Description = note, QuotationItem = lines };

        /// <summary>
        /// Ordering by key puts lines saved later after earlier ones, so counter-based keys can be
        /// compared in sequence.
        /// </summary>
        private List<(int QuotationItemID, int RowID, int ItemRef, decimal Quantity)> Lines(int quotationId) =>
            _app.Query<(int, int, int, decimal)>("SELECT QuotationItemID, RowID, ItemRef, Quantity FROM SLS.QuotationItem WHERE QuotationRef = @quotationId ORDER BY QuotationItemID", new { quotationId });

        /// <summary>
        /// SingleOrDefault gives null when the quotation has no note row.
        /// </summary>
        private string Note(int quotationId) =>
            _app.Query<string>("SELECT Note FROM FMK.ExtraData WHERE EntityRef = @quotationId AND EntityTypeName = @Name", new { quotationId, Name = SalesRows.QuotationNote }).SingleOrDefault();

        private Task<JObject> Post(string route, object body) => SalesRows.Post(_app, route, body);

        [Fact]
        public async Task QuotationsAreReadWithTheirLinesByEachFilter()
        {
            SalesRows.InsertQuotation(_app, 11, 7001);
            // Quotation 12 differs from 11 in customer, fiscal year, closed state and note, so
            // each filter below can single it out.
            SalesRows.InsertQuotation(_app, 12, 7002, customer: 2, fiscalYear: 2, closed: true, note: null);

            var all = await Post("GetQuotation", new { });
            Assert.Equal("200", (string)all["code"]);
            // Other tests add quotations to the same table, so only 11 and 12 are kept, and they
            // come back highest id first.
            Assert.Equal(new[] { 12, 11 }, all["object"].Select(q => (int)q["quotationId"]).Where(id => id is 11 or 12));

            var byRef = await Post("GetQuotationQuotationItemByQuotationRef", new { QuotationRef = 11 });
            Assert.Equal("200", (string)byRef["code"]);
            Assert.Equal(7001, (int)byRef["object"]["number"]);
            Assert.Equal("Deliver on Monday", (string)byRef["object"]["description"]);
            // The inserted lines of quotation 11 are keyed 111 and 112 and come back highest key
            // first.
            Assert.Equal(new[] { 112, 111 }, byRef["object"]["quotationItem"].Select(i => (int)i["quotationItemID"]));

            var byNumber = await Post("GetQuotationQuotationItemByNumber", new { Number = 7001 });
            Assert.Equal(11, (int)byNumber["object"]["quotationId"]);
            Assert.Equal("Deliver on Monday", (string)byNumber["object"]["description"]);
            Assert.Equal(2, byNumber["object"]["quotationItem"].Count());

            var byCustomer = await Post("GetQuotationQuotationItemByCustomerRef", new { CustomerRef = 2 });
            Assert.Equal(12, (int)byCustomer["object"].Single()["quotationId"]);
            Assert.Equal(2, byCustomer["object"].Single()["quotationItem"].Count());

            // Customer code 1002 belongs to customer 2, the customer quotation 12 was inserted
            // with.
            var byCode = await Post("GetQuotationQuotationItemByCustomerCode", new { CustomerCode = "1002" });
            Assert.Equal("200", (string)byCode["code"]);
            Assert.Equal(12, (int)byCode["object"].Single()["quotationId"]);

            var byYear = await Post("GetQuotationQuotationItemByFiscalYearRef", new { FiscalYearRef = 2 });
            Assert.Equal(12, (int)byYear["object"].Single()["quotationId"]);
            Assert.Equal(2, byYear["object"].Single()["quotationItem"].Count());

            var bySaleType = await Post("GetQuotationQuotationItemBySaleTypeRef", new { SaleTypeRef = 1 });
            Assert.Equal(2, bySaleType["object"].Count(q => (int)q["quotationId"] is 11 or 12));

            var closed = await Post("GetQuotationQuotationItemByClosed", new { Closed = 1 });
            Assert.Equal(12, (int)closed["object"].Single()["quotationId"]);
        }

        [Fact]
        public async Task LinesAreAddedToAQuotationOneOrAListAtATime()
        {
            SalesRows.InsertQuotation(_app, 21, 7101, note: null);
            SalesRows.InsertQuotation(_app, 22, 7102, note: null);
            SalesRows.SetCounter(_app, "SLS.QuotationItem", 8000);

            // The single-line route gives its line key 8001 and RowID 1.
            var one = await Post("GenerateQuotationItemByQuotationRef", new { QuotationRef = 21, ItemRef = 103, Code = "C-3", Quantity = 4, Fee = 30, Price = 120, Discount = 0, Tax = 12, Duty = 0, NetPrice = 132 });
            Assert.Equal("200", (string)one["code"]);
            Assert.Equal("Success Insert QuotationItem", (string)one["object"]);

            var list = await Post("GenerateQuotationItemListByQuotationRef", new
            {
                ViewModelMainQuotationItem = new object[]
                {
                    new { QuotationRef = 21, ItemRef = 101, Code = "A-1", Quantity = 1, Fee = 100, Price = 100, Discount = 5, Tax = 9, Duty = 0, NetPrice = 104 },
                    new { QuotationRef = 21, ItemRef = 102, Code = "B-2", Quantity = 3, Fee = 50, Price = 150, Discount = 0, Tax = 15, Duty = 0, NetPrice = 165, StockRef = 1 },
                },
            });
            // The two list lines take keys 8002 and 8003 with RowIDs 1 and 2, numbered within this
            // request and not after the line added before.
            Assert.Equal("200", (string)list["code"]);

            var added = _app.Query<(int ItemRef, int RowID, decimal Quantity, decimal Price, decimal NetPriceInBaseCurrency, int? StockRef)>(
                "SELECT ItemRef, RowID, Quantity, Price, NetPriceInBaseCurrency, StockRef FROM SLS.QuotationItem WHERE QuotationRef = 21 AND QuotationItemID > 8000 ORDER BY QuotationItemID");
            // The StockRef sent for item 102 is not kept, and item 101 gets stock 1 without
            // sending one, so the stock follows the item. NetPriceInBaseCurrency copies the
            // NetPrice sent.
            Assert.Equal(new[] { (103, 1, 4m, 120m, 132m, (int?)1), (101, 1, 1m, 100m, 104m, 1), (102, 2, 3m, 150m, 165m, null) }, added);
            var read = await Post("GetQuotationQuotationItemByQuotationRef", new { QuotationRef = 21 });
            // Lines come back by key descending: 8003, 8002, 8001, then the inserted 212 and 211.
            Assert.Equal(new[] { 102, 101, 103, 102, 101 }, read["object"]["quotationItem"].Select(i => (int)i["itemRef"]));

            // The keys given to the added lines are written back, so the next update keys its lines past them.
            var update = await Post("UpdateQuotationByQuotationRef", Header(22, new[] { Line("A-1", 1, 100) }, number: 7102, customer: 1));
            // The answer is the quotation id and number joined by "&".
            Assert.Equal("22&7102", (string)update["object"]);
            // The three added lines used keys 8001 to 8003, so the update's only line is keyed
            // 8004.
            Assert.Equal(new[] { (8004, 1, 101, 1m) }, Lines(22).Where(l => l.QuotationItemID > 8000));
        }

        [Fact]
        public async Task AQuotationIsUpdatedByIdCleanlyByIdAndByNumber()
        {
            SalesRows.InsertQuotation(_app, 31, 7201);
            SalesRows.SetCounter(_app, "SLS.QuotationItem", 3100);

            // The customer is given by code, and the server fills in its ref, real name and
            // address.
            var saved = await Post("UpdateQuotationByQuotationRef", Header(31, new[] { Line("A-1", 2, 240) }, number: 7201, customerCode: "1002", note: "Call first"));
            Assert.Equal("200", (string)saved["code"]);
            Assert.Equal("31&7201", (string)saved["object"]);
            // Each update stores the net price it carries.
            decimal NetPrice() => _app.Query<decimal>("SELECT NetPriceInBaseCurrency FROM SLS.Quotation WHERE QuotationId = 31").Single();
            var header = _app.Query<(int CustomerPartyRef, string CustomerRealName, int PartyAddressRef, decimal Price, decimal Tax)>(
                "SELECT CustomerPartyRef, CustomerRealName, PartyAddressRef, Price, Tax FROM SLS.Quotation WHERE QuotationId = 31").Single();
            Assert.Equal((2, "Sara Karimi", 22, 300m, 30m), header);
            Assert.Equal(330m, NetPrice());
            // Lines are replaced, not merged: both inserted lines are gone, and the only line left
            // takes 3101, the first key past 3100.
            Assert.Equal(new[] { (3101, 1, 101, 2m) }, Lines(31));
            Assert.Equal("Call first", Note(31));

            // The clean update sets customer 1 by ref and carries net price 51.
            var clean = await Post("UpdateCleanQuotationByQuotationRef", Header(31, new[] { Line("B-2", 1, 50) }, number: 7201, customer: 1, note: "Ring twice", netPrice: 51));
            Assert.Equal("31&7201", (string)clean["object"]);
            Assert.Equal(51m, NetPrice());
            Assert.Equal(1, _app.Query<int>("SELECT CustomerPartyRef FROM SLS.Quotation WHERE QuotationId = 31").Single());
            // The clean update also replaces the lines, taking the next key 3102, and it
            // overwrites the existing note.
            Assert.Equal(new[] { (3102, 1, 102, 1m) }, Lines(31));
            Assert.Equal("Ring twice", Note(31));

            // No id is sent, so the quotation is found by its number 7201, and the answer still
            // carries id 31.
            var byNumber = await Post("UpdateQuotationByNumber", Header(null, new[] { Line("A-1", 5, 500) }, number: 7201, customerCode: "1001", note: "Leave at the door", netPrice: 501));
            Assert.Equal("31&7201", (string)byNumber["object"]);
            Assert.Equal(501m, NetPrice());
            Assert.Equal(new DateTime(2025, 7, 1), _app.Query<DateTime>("SELECT ExpirationDate FROM SLS.Quotation WHERE QuotationId = 31").Single());
            // This third save takes key 3103 and again leaves a single line.
            Assert.Equal(new[] { (3103, 1, 101, 5m) }, Lines(31));
            Assert.Equal("Leave at the door", Note(31));
        }

        [Fact]
        public async Task DeletingAQuotationRemovesItsLinesAndNoteOnly()
        {
            SalesRows.InsertQuotation(_app, 41, 7301);
            SalesRows.InsertQuotation(_app, 42, 7302);

            // The body names QuotationId, although the route speaks of QuotationRef.
            var deleted = await Post("DeleteQuotationByQuotationRef", new { QuotationId = 41 });
            Assert.Equal("200", (string)deleted["code"]);
            Assert.Equal("Success", (string)deleted["object"]);
            Assert.Empty(_app.Query<int>("SELECT QuotationId FROM SLS.Quotation WHERE QuotationId = 41"));
            Assert.Empty(Lines(41));
            Assert.Null(Note(41));
            // Quotation 42 keeps its two lines and its note, so the delete touches only the rows
            // of quotation 41.
            Assert.Equal(2, Lines(42).Count);
            Assert.NotNull(Note(42));

            var again = await Post("DeleteQuotationByQuotationRef", new { QuotationId = 41 });
            // A second delete of the same id finds nothing and answers 804 instead of 200.
            Assert.Equal("804", (string)again["code"]);
            Assert.Equal("Application Error : QuotationRef Not Found", (string)again["object"]);
        }

        [Fact]
        public async Task SavingReplacesTheLinesNumberingThemAndWritesTheRequestTotals()
        {
            SalesRows.InsertQuotation(_app, 51, 7401);
            SalesRows.SetCounter(_app, "SLS.QuotationItem", 5100);

            // The three lines, in order, are C-3 by code, B-2 by code, and item 101 by ItemRef
            // with no code; they take keys 5101 to 5103 and RowIDs 1 to 3.
            var saved = await Post("UpdateQuotationByQuotationRef", Header(51, new[] { Line("C-3", 3, 60.5m), Line("B-2", 1, 61.5m), Line(null, 2, 200, itemRef: 101) }, number: 7401, customer: 1));
            Assert.Equal("51&7401", (string)saved["object"]);

            // C-3's 3 becomes Quantity 36 with SecondaryQuantity 3. Price 60.5 rounds to 60 and
            // 61.5 rounds to 62, each to its even neighbour.
            var lines = _app.Query<(int QuotationItemID, int RowID, int ItemRef, decimal Quantity, decimal? SecondaryQuantity, decimal Price, int? StockRef)>(
                "SELECT QuotationItemID, RowID, ItemRef, Quantity, SecondaryQuantity, Price, StockRef FROM SLS.QuotationItem WHERE QuotationRef = 51 ORDER BY RowID");
            // Boxes of 12 are stored as pieces; amounts are rounded half to even; a service has no stock.
            Assert.Equal(new[] { (5101, 1, 103, 36m, (decimal?)3, 60m, (int?)1), (5102, 2, 102, 1m, null, 62m, null), (5103, 3, 101, 2m, null, 200m, 1) }, lines);
            var totals = _app.Query<(decimal Price, decimal PriceInBaseCurrency, decimal Tax, decimal TaxInBaseCurrency, decimal Discount)>(
                "SELECT Price, PriceInBaseCurrency, Tax, TaxInBaseCurrency, Discount FROM SLS.Quotation WHERE QuotationId = 51").Single();
            // The lines sum to 60 + 62 + 200 = 322, yet the stored Price is the header's 300 and
            // Tax its 30. The base-currency columns hold the same values.
            Assert.Equal((300m, 300m, 30m, 30m, 0m), totals);
        }

        [Fact]
        public async Task TheCleanUpdateAnswersTheNextNumberOfTheFiscalYearAndTouchesNoMissingNote()
        {
            // Both quotations sit in fiscal year 9, where the highest number is 41.
            SalesRows.InsertQuotation(_app, 61, 40, fiscalYear: 9, note: null);
            SalesRows.InsertQuotation(_app, 62, 41, fiscalYear: 9, note: null);
            SalesRows.SetCounter(_app, "SLS.QuotationItem", 6100);

            // No number is sent, and the answer carries 42, one past 41. The quotation's stored
            // number stays 40.
            var clean = await Post("UpdateCleanQuotationByQuotationRef", Header(61, new[] { Line("A-1", 1, 100) }, customer: 1, fiscalYear: 9, note: "Unwritten"));
            Assert.Equal("61&42", (string)clean["object"]);
            Assert.Equal(40, _app.Query<int>("SELECT Number FROM SLS.Quotation WHERE QuotationId = 61").Single());
            // The clean update writes no note for a quotation that had none, even though the
            // request carries one.
            Assert.Null(Note(61));

            // Saving by id writes a note the quotation lacks, keyed from the FMK.ExtraData counter.
            SalesRows.SetCounter(_app, "FMK.ExtraData", 950);
            var saved = await Post("UpdateQuotationByQuotationRef", Header(62, new[] { Line("A-1", 1, 100) }, number: 41, customer: 1, fiscalYear: 9, note: "Written"));
            Assert.Equal("62&41", (string)saved["object"]);
            // With the counter set to 950, the new note row is keyed 951.
            Assert.Equal(951, _app.Query<int>("SELECT ExtraDataID FROM FMK.ExtraData WHERE EntityRef = 62 AND EntityTypeName = @Name", new { Name = SalesRows.QuotationNote }).Single());
            Assert.Equal("Written", Note(62));
        }

        [Fact]
        public async Task AMissingQuotationOrAnUnknownItemIsRefusedAndChangesNothing()
        {
            SalesRows.InsertQuotation(_app, 71, 7501);
            SalesRows.SetCounter(_app, "SLS.QuotationItem", 7100);

            var read = await Post("GetQuotationQuotationItemByQuotationRef", new { QuotationRef = 999 });
            Assert.Equal("Application Error : QuotationRef Not Found", (string)read["object"]);
            // An unknown id gets a different message on update than on the read route.
            var update = await Post("UpdateQuotationByQuotationRef", Header(999, new[] { Line("A-1", 1, 100) }, number: 1, customer: 1));
            Assert.Equal("Application Error : Cant Find Quotation Ref", (string)update["object"]);

            // The first line is valid and the second names an unknown code, yet nothing from the
            // valid line may be kept.
            var unknown = await Post("UpdateQuotationByQuotationRef", Header(71, new[] { Line("A-1", 1, 100), Line("Z-9", 1, 100) }, number: 7501, customer: 2, note: "Lost"));
            Assert.Equal("804", (string)unknown["code"]);
            Assert.Equal("Application Error : Item Not Found", (string)unknown["object"]);
            var clean = await Post("UpdateCleanQuotationByQuotationRef", Header(71, new[] { Line("Z-9", 1, 100) }, customer: 2, note: "Lost"));
            Assert.Equal("Application Error : Item Not Found", (string)clean["object"]);
            // This refusal returns with its transaction left open; the next request still runs.
            var noNumber = await Post("UpdateQuotationByNumber", Header(71, new[] { Line("A-1", 1, 100) }, customer: 2));
            // Saving by number without a number is refused before any quotation is looked up.
            Assert.Equal("Application Error : Number Required", (string)noNumber["object"]);

            Assert.Equal(new[] { (711, 1, 101, 2m), (712, 2, 102, 1m) }, Lines(71));
            Assert.Equal(1, _app.Query<int>("SELECT CustomerPartyRef FROM SLS.Quotation WHERE QuotationId = 71").Single());
            Assert.Equal("Deliver on Monday", Note(71));
        }
    }
}
